/*
 * Refreshes prestige every frame and fades plusText out at 0.2 alpha per second, taking about five
 * seconds from opaque. When re-enabled after its first Update, it shows a nonzero gain as opaque
 * white "+N"; the started flag skips this on the first enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class PrestigeBar : MonoBehaviour
{
    public Text plusText;

    bool started;

    void OnEnable()
    {
        if (started)
        {
            var prestigePlus = UIController.Instance.UpdatePrestige();

            if (prestigePlus != 0)
            {
                plusText.text = "+" + prestigePlus;
                plusText.color = Color.white;
            }
        }
    }

    void Update()
    {
        UIController.Instance.UpdatePrestige();
        started = true;
        Color color = plusText.color;
        color.a -= Time.deltaTime * 0.2f;
        plusText.color = color;
    }
}
