/*
 * Stores the lifetime video count in PlayerPrefs under TotalVideos. Reads default to 0, and
 * negative writes are clamped to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerStats : MonoBehaviour
{
    public static int TotalVideos
    {
        get { return PlayerPrefs.GetInt("TotalVideos"); }
        set
        {
            if (value < 0)
            {
                value = 0;
            }
            PlayerPrefs.SetInt("TotalVideos", value);
        }
    }

    void Start()
    {
    }

    void Update()
    {
    }
}
