/*
 * Reads commands from standard input until it ends: scene N loads a scene, frames N [seconds]
 * advances time, and open, close, show and call act on an object found by name. Scene 0 is loaded
 * and given one frame before the first command is read. A malformed number anywhere in a command
 * surfaces as a FormatException, which Main reports as an unknown command before running the usual
 * frame.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The example host: plays the engine's part for the game's scenes, driven by commands on standard input.
/// One frame runs after each command.
/// </summary>
public static class Program
{
    /// <summary>
    /// About 0.0167 seconds; the step for the startup frame, for the frame after each command and
    /// for frames commands that give no seconds.
    /// </summary>
    const float FrameTime = 1f / 60;

    public static void Main()
    {
        Scenes.Register();
        Engine.LoadScene(0);
        Engine.Frame(FrameTime);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Execute(line);
            }
            catch (FormatException)
            {
                Console.WriteLine("Unknown command: " + line.Trim());
            }
            Engine.Frame(FrameTime);
        }
    }

    public static void Execute(string line)
    {
        // At most four words: the fourth keeps the rest of the line, so call Panel SetTitle Hello
        // world passes Hello world as one argument.
        string[] words = line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        string command = words[0];
        if (command == "scene" && words.Length > 1)
        {
            Engine.LoadScene(int.Parse(words[1]));
            return;
        }
        if (command == "frames" && words.Length > 1)
        {
            int count = int.Parse(words[1]);
            // Read with the invariant culture, so 0.5 always takes a dot. frames 3 0.5 runs three
            // half-second frames, then Main adds one more; a count of zero or less runs none here.
            float seconds = words.Length > 2 ? float.Parse(words[2], CultureInfo.InvariantCulture) : FrameTime;
            for (int i = 0; i < count; i++)
            {
                Engine.Frame(seconds);
            }
            return;
        }
        // Anything else ends here, including scene or frames given without a number; call also
        // needs a message name.
        if ((command != "open" && command != "close" && command != "show" && command != "call") || words.Length < 2 || (command == "call" && words.Length < 3))
        {
            Console.WriteLine("Unknown command: " + line.Trim());
            return;
        }
        GameObject target = Find(words[1]);
        if (target == null)
        {
            Console.WriteLine("No object named " + words[1]);
        }
        else if (command == "show")
        {
            Show(target.transform, target.name);
        }
        else if (command == "call")
        {
            target.SendMessage(words[2], words.Length > 3 ? Argument(words[3]) : null);
        }
        else
        {
            target.SetActive(command == "open");
        }
    }

    /// <summary>
    /// NAME is the first object of that name, active or not; NAME#N the N-th after it (copies share a name).
    /// </summary>
    static GameObject Find(string name)
    {
        // Label#2 asks Engine.Find for the Label object with index 2; a non-numeric index throws
        // FormatException.
        string[] parts = name.Split('#');
        return Engine.Find(parts[0], parts.Length > 1 ? int.Parse(parts[1]) : 0);
    }

    static object Argument(string word)
    {
        int number;
        float real;
        bool flag;
        // Order matters: 3 becomes an int, 3.5 or 1e3 a float, True a bool, and anything else
        // stays a string.
        if (int.TryParse(word, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
        {
            return number;
        }
        if (float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out real))
        {
            return real;
        }
        if (bool.TryParse(word, out flag))
        {
            return flag;
        }
        return word;
    }

    /// <summary>
    /// Prints what the object and its children show: texts, images, sliders, buttons and inactive objects.
    /// </summary>
    static void Show(Transform transform, string path)
    {
        string shown = "";
        Text text = transform.GetComponent<Text>();
        Image image = transform.GetComponent<Image>();
        Slider slider = transform.GetComponent<Slider>();
        Button button = transform.GetComponent<Button>();
        if (text != null)
        {
            shown += " text \"" + text.text.Replace("\n", "\\n") + "\"";
        }
        if (image != null)
        {
            // Fill keeps at most two decimals: 0.333 prints 0.33 and 1 prints 1.
            shown += " image " + (image.sprite != null ? "\"" + image.sprite.name + "\"" : "none") + " fill " + image.fillAmount.ToString("0.##", CultureInfo.InvariantCulture);
        }
        if (slider != null)
        {
            shown += " slider " + slider.value.ToString(CultureInfo.InvariantCulture);
        }
        if (button != null)
        {
            shown += button.interactable ? " button" : " button not interactable";
        }
        // activeSelf reads only this object's own flag, so children of an inactive parent are not
        // marked.
        if (!transform.gameObject.activeSelf)
        {
            shown += " (inactive)";
        }
        if (shown.Length > 0)
        {
            Console.WriteLine(path + ":" + shown);
        }
        for (int i = 0; i < transform.childCount; i++)
        {
            // Depth first; paths join names with slashes, as in Player/SkinAbility/Skin0.
            Show(transform.GetChild(i), path + "/" + transform.GetChild(i).name);
        }
    }
}
