using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the channel's videos (saved in PlayerPrefs), the video in progress and the theme art.
/// </summary>
public class VideoController : MonoBehaviour
{
    private static VideoController instance;
    public static VideoController Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<VideoController>();
            }
            return instance;
        }
    }

    [System.Serializable]
    public class ThemeSprite
    {
        public VideoTheme theme;
        public Sprite sprite;
    }

    [System.Serializable]
    private class VideoList
    {
        public List<Video> videos;
    }

    public List<ThemeSprite> themes;
    public Sprite unknownThemeSprite;
    public Sprite emptyThemeSprite;
    public GameObject themeLabel;
    public Transform themeLabelContainer;
    public VideoPanel videoPanel;

    public List<Video> videos;
    public Video videoInProgress;

    public static List<VideoTheme> trendThemes = new List<VideoTheme>();

    /// <summary>
    /// A saved list replaces the scene's videos; without one the scene's stay.
    /// </summary>
    void Awake()
    {
        string json = PlayerPrefs.GetString("Videos");
        if (!string.IsNullOrEmpty(json))
        {
            videos = JsonUtility.FromJson<VideoList>(json).videos;
        }
        videoInProgress = new Video();
    }

    public void SaveVideos()
    {
        VideoList list = new VideoList();
        list.videos = videos;
        PlayerPrefs.SetString("Videos", JsonUtility.ToJson(list));
    }

    /// <summary>
    /// Makes a panel for the video under parent.
    /// </summary>
    public VideoPanel PushVideoPanel(Video video, Transform parent)
    {
        VideoPanel panel = Instantiate(videoPanel, parent);
        panel.video = video;
        return panel;
    }
}
