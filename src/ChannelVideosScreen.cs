/*
 * While enabled, fills videoPanelsTarget with one panel per video from VideoController, and
 * destroys those panels when disabled. Initialize must run before the first OnEnable, because it
 * creates the panel list.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChannelVideosScreen : GameScreen {

    public Transform videoPanelsTarget;
    private List<VideoPanel> panels;

    public override void Initialize()
    {
		if (!initialized)
        {
            panels = new List<VideoPanel>();
            initialized = true;
        }
    }

    void OnEnable()
    {
        // Goes from the last video to the first, so the last entry's panel is pushed first.
        for (int i = VideoController.Instance.videos.Count - 1; i >= 0; i--)
        {
            panels.Add(VideoController.Instance.PushVideoPanel(VideoController.Instance.videos[i],videoPanelsTarget));
            panels.LastItem().Update();
        }
    }

    void OnDisable()
    {
        for (int i = 0; i < panels.Count; i++)
        {
            Destroy(panels[i].gameObject);
            panels.RemoveAt(i);
            // Stepping back after RemoveAt keeps i at 0, so every panel is destroyed.
            i--;
        }
    }
    void UpdateScreen()
    {
        
    }
}
