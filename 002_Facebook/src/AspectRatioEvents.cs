/*
 * Tracks whether the screen is wider than it is tall, and raises OrientationChangedEvent when that
 * flips, by polling the Screen size every frame.
 */
using UnityEngine;
using System;
using System.Collections;

public class AspectRatioEvents : MonoBehaviour {

	public static event Action<ScreenOrientation> OrientationChangedEvent;

	//CHECK IF LANDSCAPE
	public static bool isLandscape {
		get {
			return Screen.width > Screen.height;
		}
	}

	/// <summary>
	/// Divides the short side by the long side, whatever the orientation: 9:16 gives 0.5625, below
	/// 0.58, so true; 3:4 gives 0.75, so false.
	/// </summary>
	public static bool isRatioTheAnnoyingiPhone5One {
		get {
			float width;
			float height;

			if (isLandscape) {
				width = Screen.height;
				height = Screen.width;
			} else {
				width = Screen.width;
				height = Screen.height;
			}

			return (width/height) < 0.58f;
		}
	}

	//CURRENT SCREEN ORIENTATION

	static ScreenOrientation _currentScreenOrientation;

	public static ScreenOrientation currentScreenOrientation {
		get {
			return _currentScreenOrientation;
		}
	}

	bool initialised;

	IEnumerator Start () {
		yield return new WaitForSeconds (0.25f); //wait for screen to initialise
		_currentScreenOrientation = ScreenOrientation.LandscapeLeft;
		initialised = true;
	}

	void Update () {

		// Only two states are kept. Any state other than LandscapeLeft switches to it once width
		// exceeds height, and a square screen changes nothing.
		if (_currentScreenOrientation == ScreenOrientation.LandscapeLeft) {
			if (Screen.width < Screen.height) {
				_currentScreenOrientation = ScreenOrientation.Portrait;
				if (OrientationChangedEvent != null)
					OrientationChangedEvent (ScreenOrientation.Portrait);
			}
		} else {
			if (Screen.width > Screen.height) {
				_currentScreenOrientation = ScreenOrientation.LandscapeLeft;
				if (OrientationChangedEvent != null)
					OrientationChangedEvent (ScreenOrientation.LandscapeLeft);
			}
		}
	}

}
