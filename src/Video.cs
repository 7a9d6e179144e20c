using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Video
{
    public enum Status
    {
        Captured
    }

    public Status status;
    public int subscribers;

    /// <summary>
    /// Fixed slots; a null slot is free.
    /// </summary>
    public List<VideoTheme?> themes = new List<VideoTheme?> { null, null, null };
}
