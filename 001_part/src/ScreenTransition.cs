/*
 * Fades a MaterialColorTransition up or down and exposes the first instance to wake as inst. Flash
 * snaps to full alpha, then fades back down.
 */
using UnityEngine;

public class ScreenTransition : MonoBehaviour
{
	public static ScreenTransition inst;
	
	MaterialColorTransition mct;
	
	void Awake()
	{
		mct = GetComponent<MaterialColorTransition>();
		
		if( inst == null )
			inst = this;
	}
	
	public void FadeIn()
	{
		mct.TransitionToHighestAlphaColor();
	}
	
	public void FadeOut()
	{
		mct.TransitionToLowestAlphaColor();
	}
	
	public void Flash()
	{
		mct.SnapToHighestAlphaColor();
		mct.TransitionToLowestAlphaColor();
	}
	
	public float GetTransitionTime()
	{
		return mct.transitionTime;
	}
}
