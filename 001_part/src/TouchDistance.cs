/*
 * Measures how far the mouse has moved since the last left-button press, in pixels, screen
 * fractions or world units. The first instance to wake becomes inst, and Update resets the start
 * point on each new press. The distance stays readable after release, since it always uses the
 * current mouse position.
 */
using UnityEngine;

public class TouchDistance : MonoBehaviour {

	public static TouchDistance inst;

	Vector2 startFingerPos;
	TouchDistanceState touchDistanceState;

	void Awake () {
	
		if (inst == null)
		{
			inst = this;
		}

		startFingerPos = Input.mousePosition;
	}

	void Update () 
	{
		if (Input.GetMouseButtonDown(0))
			{
				StartTouch();
			}
	}

	void StartTouch()
	{
		startFingerPos = Input.mousePosition;
	}

	public Vector2 GetTouchDistance()
	{
		return new Vector2(Input.mousePosition.x - startFingerPos.x, Input.mousePosition.y - startFingerPos.y);
	}

	public Vector2 GetTouchDistanceAsScreenPercentage()
	{
		Vector2 touchDistance = GetTouchDistance();
		return new Vector2(touchDistance.x / Screen.width, touchDistance.y / Screen.height);
	}

	public Vector2 GetTouchDistanceToWorldDistance(int pixelToWorldUnitRatio)
	{
		Vector2 touchDistance = GetTouchDistance();
		// Divides by the pixels per world unit: 200 pixels at a ratio of 100 gives 2.
		return new Vector2(touchDistance.x * (1f/pixelToWorldUnitRatio), touchDistance.y * (1f/pixelToWorldUnitRatio));
	}
}
