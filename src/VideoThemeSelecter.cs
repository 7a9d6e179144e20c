/*
 * Drives one theme tile for the video being captured. Initialize picks the tile's sprite: the
 * matching entry in VideoController's theme list, the unknown sprite when trending, or the empty
 * sprite. Tap runs only when the tile is tapable and the video in progress is Captured. It either
 * puts the theme into the first free slot of the video's themes and hides the tile, or clears that
 * slot and shows the matching tile again. ShowLabel creates or destroys a floating text label, and
 * Update keeps that label at the mouse position.
 */
using UnityEngine;
using UnityEngine.UI;

public class VideoThemeSelecter : MonoBehaviour {
	public bool trending = false;
	public bool tapable = false;
	/// <summary>
	/// Null marks a tile with no theme of its own.
	/// </summary>
	public VideoTheme? theme = null;

	[ColorBackground(ColorBackground.ColorType.GUI)]
	public Image image;
	[ColorBackground(ColorBackground.ColorType.GUI)]
	public Outline outline;
	[ColorBackground(ColorBackground.ColorType.DebugOnly)]
	public bool selected = false;

	public GameObject label;
	public Text textLabel;

	public void Initialize() {
		if (theme != null) {
			image.sprite = VideoController.Instance.themes.Find(o => o.theme == theme).sprite;

			if (textLabel != null) {
				textLabel.text = theme.ToString();
			}
		} else if (trending) {
			image.sprite = VideoController.Instance.unknownThemeSprite;
		} else {
			image.sprite = VideoController.Instance.emptyThemeSprite;
		}
	}

    public void Tap() {
        if (tapable) {
            Video v = VideoController.Instance.videoInProgress;
            if (v.status != Video.Status.Captured) return;

            if (v.themes.Contains(theme)) {
            	// Locates the slot holding this theme so that Unselect clears that exact slot.
            	int index = v.themes.FindIndex(o => o != null && theme != null && o.Value == theme.Value);
            	if (index >= 0) Unselect(index);
            } else {
            	// Takes the first null slot; if every slot is filled, the tap does nothing.
            	for (int i = 0; i < v.themes.Count; i++) {
            		if (v.themes[i] == null) {
            			Select(i);
            			break;
            		}
            	}
            }
        }
    }

    void Select(int index) {
    	Video v = VideoController.Instance.videoInProgress;

    	selected = true;
    	v.themes[index] = theme;
    	// The tile hides itself while its theme is selected; Unselect brings it back.
    	gameObject.SetActive(false);
    }

    void Unselect(int index) {
    	Video v = VideoController.Instance.videoInProgress;

    	selected = false;
    	v.themes[index] = null;

    	CaptureVideoScreen screen = FindObjectOfType<CaptureVideoScreen>();
    	Transform container = screen.firstSelecter.transform.parent;
    	// Passing true includes inactive children, which is where a selected tile sits after
    	// Select hid it.
    	VideoThemeSelecter[] selecters = container.GetComponentsInChildren<VideoThemeSelecter>(true);
    	for (int i = 0; i < selecters.Length; i++) {
    		// Only the first tile with this theme is reactivated.
    		if (selecters[i].theme == theme) {
    			selecters[i].gameObject.SetActive(true);
    			break;
    		}
    	}
    }

    void Update() {
    	if (label != null) {
    		label.transform.position = Input.mousePosition;
    	}
    }

    public void ShowLabel(bool show) {
    	if (show) {
	    	// A label that already exists is reused, so repeated calls don't stack copies.
	    	if (label == null && theme != null) {
				label = Instantiate(VideoController.Instance.themeLabel,
								    VideoController.Instance.themeLabelContainer);
				Text text = label.GetComponentInChildren<Text>(true);
				text.text = theme.ToString();
			}
	    } else {
	    	if (label != null) Destroy(label);
	    }
    }
}
