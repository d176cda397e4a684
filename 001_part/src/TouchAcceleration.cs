using UnityEngine;

public class TouchAcceleration : MonoBehaviour {

	public static TouchAcceleration inst;

	TouchAccelerationState touchAccelerationState;
	Vector2[] touchSamples;
	int totalTouchSamples = 10;

	void Awake () 
	{
		// The first instance stays as inst; later ones never replace it.
		if (inst == null)
		{
			inst = this;
		}

		// Create storage for recording touch input (mouse click) samples
		touchSamples = new Vector2[totalTouchSamples];
	}
	
	
	void Update () 
	{
		// If we are idle and the mouse button is held down, start a touch
		if(touchAccelerationState == TouchAccelerationState.idle && Input.GetMouseButton(0))
		{
			StartTouch();
		}

		// If we are touched and the mouse is not held down, end the touch
		if(touchAccelerationState == TouchAccelerationState.touched && !Input.GetMouseButton(0))
		{
			EndTouch();
		}

	}

	/// <summary>
	/// Sampling at the physics rate means the ten samples span ten fixed steps, 0.2 seconds at the
	/// default 0.02 step.
	/// </summary>
	void FixedUpdate()
	{
		// If we are touching and the mouse button is held down, record the mouse's current pos
		if(touchAccelerationState == TouchAccelerationState.touched && Input.GetMouseButton(0))
		{
			RecordTouchSample();
		}
	}

	void StartTouch()
	{
		touchAccelerationState = TouchAccelerationState.touched;

		// Clear our touch samples, and populate them with the mouse's pos so far
		touchSamples = new Vector2[totalTouchSamples];
		// Filling every slot with the press position makes the first reading zero instead of
		// including stale samples.
		for(int i = 0; i < touchSamples.Length; i++)
		{
			touchSamples[i] = Input.mousePosition;
		}
	}

	void EndTouch()
	{
		// Samples are kept after release, so calls after EndTouch return the last value.
		touchAccelerationState = TouchAccelerationState.idle;
	}

	void RecordTouchSample()
	{
		// Offload our touch samples down the line (1 to 0, 2 to 1, 3 to 2, etc)
		for(int i = 0; i < totalTouchSamples-1; i++)
		{
			touchSamples[i] = touchSamples[i+1];

		}

		// Add to the end of touch samples
		touchSamples[totalTouchSamples-1] = Input.mousePosition;
	}

	public Vector2 GetTouchAcceleration()
	{
		// Calculate the relationship between consecutive samples in order to calculate accel
		Vector2 totalDifference = new Vector2();
		// The differences sum to newest minus oldest, divided by totalTouchSamples, e.g. x moving
		// from 100 to 190 gives 9.
		for(int i = 0; i < totalTouchSamples-1; i++)
		{
			totalDifference = new Vector2(totalDifference.x + touchSamples[i+1].x - touchSamples[i].x, totalDifference.y + touchSamples[i+1].y - touchSamples[i].y);
		}
		totalDifference = new Vector2(totalDifference.x / totalTouchSamples, totalDifference.y / totalTouchSamples);
		return totalDifference;
	}

}
