using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one video of the channel.
/// </summary>
public class VideoPanel : MonoBehaviour
{
    public Video video;
    public Text subscribersText;

    public void Update()
    {
        subscribersText.text = video.subscribers.ToString();
    }
}
