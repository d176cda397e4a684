/*
 * Fans each color command out to every MaterialColorTransition in mcts, so several renderers fade,
 * snap or mix together. Each member resolves indices against its own colors array. The lowest- and
 * highest-alpha shortcuts can therefore pick a different entry for each member. A null slot in
 * mcts throws and leaves the remaining members unchanged.
 */
using UnityEngine;

[System.Serializable]
public class MaterialColorTransitionGroup : MonoBehaviour 
{
	public MaterialColorTransition[] mcts;

	public void TransitionToColor(int colorIndex)
	{
		foreach(MaterialColorTransition mct in mcts)
		{
			mct.TransitionToColor(colorIndex);
		}
	}
	
	public void SnapToColor(int colorIndex)
	{
		foreach(MaterialColorTransition mct in mcts)
		{
			mct.SnapToColor(colorIndex);
		}
	}
	
	public void SetInbetweenColor(int colorIndex1, int colorIndex2, float lerpValue)
	{
		foreach(MaterialColorTransition mct in mcts)
		{
			mct.SetInbetweenColor(colorIndex1, colorIndex2, lerpValue);
		}
	}
	
	public void TransitionToLowestAlphaColor()
	{
		foreach(MaterialColorTransition mct in mcts)
		{
			mct.TransitionToLowestAlphaColor();
		}
	}

	public void SnapToLowestAlphaColor()
	{
		foreach(MaterialColorTransition mct in mcts)
		{
			mct.SnapToLowestAlphaColor();
		}
	}

	public void TransitionToHighestAlphaColor()
	{
		foreach(MaterialColorTransition mct in mcts)
		{
			mct.TransitionToHighestAlphaColor();
		}
	}
	
	public void SnapToHighestAlphaColor()
	{
		foreach(MaterialColorTransition mct in mcts)
		{
			mct.SnapToHighestAlphaColor();
		}
	}
}
