using UnityEngine;
using UnityEngine.UI;

public class PinchZoom : MonoBehaviour {

	public float perspectiveZoomSpeed = 0.5f;        // The rate of change of the field of view in perspective mode.
	public float orthoZoomSpeed = 0.5f;        // The rate of change of the orthographic size in orthographic mode.
    public float screenScale;
	public float minZoom = 1f;
	public float maxZoom = 7f;

	public ScrollRect scrollRect;

	RectTransform rect;

	void Awake()
	{
	 	// Dividing by screen width makes zoom follow pinch distance as a fraction of the screen.
	 	// Example: 100 px on a 1000 px screen at speed 0.5 changes scale by 0.05.
	 	screenScale = Screen.width;
		rect = GetComponent<RectTransform>();
	}

	void Update()
    {
		if (Input.touchCount == 2)
		{
			// Scrolling is disabled while two fingers are down so the pinch doesn't also pan.
			scrollRect.enabled = false;
			// Find the position in the previous frame of each touch.
			Touch touchZero = Input.GetTouch(0);
			Touch touchOne = Input.GetTouch(1);

			Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
			Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
			
			// Find the magnitude of the vector (the distance) between the touches in each frame.
			float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
			// The difference below is positive when the fingers move closer, which shrinks the
			// scale.
			float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
			
			// Find the difference in the distances between each frame.
			float deltaMagnitudeDiff = prevTouchDeltaMag - touchDeltaMag;

			// Position is stored in unscaled units and rescaled afterwards, so the same content
			// point stays under the anchor while zooming.
			Vector2 previousPos = rect.anchoredPosition / transform.localScale.x;
			// ... change the scale based on the change in distance between the touches.
			transform.localScale -= Vector3.one * deltaMagnitudeDiff * orthoZoomSpeed / screenScale;

			if (transform.localScale.x > maxZoom)
				transform.localScale = Vector3.one * maxZoom;
			else if (transform.localScale.x < minZoom)
				transform.localScale = Vector3.one * minZoom;


			rect.anchoredPosition = previousPos * transform.localScale.x;
		}
		else
			scrollRect.enabled = true;
	}
}
