using UnityEngine;

/// <summary>
/// Screen for the video in progress, with one theme tile per VideoTheme.
/// </summary>
public class CaptureVideoScreen : GameScreen
{
    public VideoThemeSelecter firstSelecter;

    public override void Initialize()
    {
        if (!initialized)
        {
            // The first tile serves the first theme; copies are made for the rest under the same
            // parent.
            Transform parent = firstSelecter.transform.parent;
            VideoTheme[] themes = (VideoTheme[])System.Enum.GetValues(typeof(VideoTheme));

            for (int i = 0; i < themes.Length; i++)
            {
                VideoThemeSelecter selecter;
                if (i == 0)
                {
                    selecter = firstSelecter;
                }
                else
                {
                    selecter = Instantiate(firstSelecter);
                    selecter.transform.parent = parent;
                    selecter.transform.localScale = firstSelecter.transform.localScale;
                }
                selecter.theme = themes[i];
                selecter.tapable = true;
                selecter.Initialize();
            }

            initialized = true;
        }
    }
}
