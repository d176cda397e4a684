/*
 * Sets the camera's orthographic size to zoomOut in portrait on narrow screens and to normalZoom
 * otherwise, both at start and on each orientation event.
 */
using UnityEngine;

public class CameraZoomOnIPhone5 : MonoBehaviour {

	public float normalZoom;
	public float zoomOut;

	void Start () {

		AspectRatioEvents.OrientationChangedEvent += HandleOrientationChangedEvent;

		// When the screen is landscape at start, the inspector size is kept until an event
		// arrives.
		if (!AspectRatioEvents.isLandscape && AspectRatioEvents.isRatioTheAnnoyingiPhone5One) {
			camera.orthographicSize = zoomOut;
		}
	}

	void OnDestroy () {
		//remove listener
		AspectRatioEvents.OrientationChangedEvent -= HandleOrientationChangedEvent;
	}

	void HandleOrientationChangedEvent (ScreenOrientation obj)
	{

		if (obj == ScreenOrientation.LandscapeLeft)
		{
			camera.orthographicSize = normalZoom;
		} else if (AspectRatioEvents.isRatioTheAnnoyingiPhone5One) {
			camera.orthographicSize = zoomOut;
		} else {
			camera.orthographicSize = normalZoom;
		}
	}

}
