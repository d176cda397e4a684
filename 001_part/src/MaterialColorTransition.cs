/*
 * Fades this Renderer's material color from its current value toward an entry in colors over
 * transitionTime seconds. TransitionToColor captures the start and target colors and enables the
 * component. LateUpdate then advances a 0-to-1 timer and, on reaching 1, stops, restarts or
 * reverses according to mctPlayMode. The snap and in-between methods set the color directly,
 * without starting a fade.
 */
using UnityEngine;

public class MaterialColorTransition : MonoBehaviour {
	
	public bool atStart;
	public bool useIndependentTime;
	public MCTPlayMode mctPlayMode;
	public float transitionTime;
	public Color[] colors;
	float transitionSpeed;
	
	float transitionTimer;
	Color startColor;
	Color targetColor;
	
	void Awake () 
	{
		// Disable object to save resources and prevent unwanted behaviour (called externally for execution)
		enabled = false;

		// With atStart set, colors needs at least two entries: the color is forced to colors[0]
		// and then faded toward colors[1].
		if (atStart == true)
		{
			renderer.material.color = colors[0];
			TransitionToColor(1);
			enabled = true;
		}

	}

	void LateUpdate () 
	{
		if(useIndependentTime == true)
		{
			transitionTimer += TimescaleIndependent.inst.deltaTime * transitionSpeed;
		}
		else
		{
			transitionTimer += Time.deltaTime * transitionSpeed;
		}
		// Color.Lerp clamps the timer to 1, so an overshoot on the last frame still lands exactly
		// on targetColor.
		renderer.material.color = Color.Lerp(startColor, targetColor, transitionTimer);

		if(transitionTimer >= 1)
		{
			switch(mctPlayMode)
			{
				case MCTPlayMode.once:
					// In once mode, a fully transparent end color also disables the renderer so it
					// is not drawn at all.
					if(renderer.material.color.a == 0)
					{
						renderer.enabled = false;
					}
					enabled = false;
					break;
				case MCTPlayMode.loop:
					transitionTimer = 0;
					break;
				// Swapping the endpoints makes the next pass run back toward the previous start
				// color.
				case MCTPlayMode.pingPongLoop:
					Color temp = startColor;
					startColor = targetColor;
					targetColor = temp;
					transitionTimer = 0;
					break;
			}
		}
	}

	public void TransitionToColor(int colorIndex)
	{
		// A transitionTime of 2 gives a speed of 0.5, so the timer reaches 1 after 2 seconds.
		transitionSpeed = 1/transitionTime;
		transitionTimer = 0;
		startColor = renderer.material.color;
		targetColor = colors[colorIndex];

		enabled = true;
		renderer.enabled = true;
	}

	public void SnapToColor(int colorIndex)
	{
		if (Application.isPlaying)
		{
			renderer.enabled = true;
			renderer.material.color = colors[colorIndex];
		}
	}

	public void SetInbetweenColor(int colorIndex1, int colorIndex2, float lerpValue)
	{
		if (Application.isPlaying)
		{
			renderer.material.color = Color.Lerp (colors[colorIndex1], colors[colorIndex2], lerpValue);
			// targetColor is overwritten, so a fade that is still running continues toward this
			// mixed color.
			targetColor = renderer.material.color;
			// The renderer is only shown when the mix is visible; this method never hides it.
			if (renderer.material.color.a > 0)
			{
				renderer.enabled = true;
			}
		}
	}

	// Shortcut methods -----------------------------------------------------
	public void TransitionToLowestAlphaColor()
	{
		TransitionToColor(FindLowestAlphaColor());
	}
	public void SnapToLowestAlphaColor()
	{
		SnapToColor(FindLowestAlphaColor());
	}
	public void TransitionToHighestAlphaColor()
	{
		TransitionToColor(FindHighestAlphaColor());
	}
	public void SnapToHighestAlphaColor()
	{
		SnapToColor(FindHighestAlphaColor());
	}

	/// <summary>
	/// Returns the first index with the smallest alpha, so ties keep the earlier index; an empty
	/// colors array still returns 0.
	/// </summary>
	int FindLowestAlphaColor()
	{
		int lowestIndex = 0;
		for(int i = 0; i < colors.Length; i++)
		{
			if(colors[i].a < colors[lowestIndex].a)
			{
				lowestIndex = i;
			}

		}
		return lowestIndex;
	}

	int FindHighestAlphaColor()
	{
		int highestIndex = 0;
		for(int i = 0; i < colors.Length; i++)
		{
			if(colors[i].a > colors[highestIndex].a)
			{
				highestIndex = i;
			}
			
		}
		return highestIndex;
	}
}
