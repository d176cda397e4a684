/*
 * A backdrop whose collider is enabled only while it is shown; Awake starts it hidden. With a
 * MaterialColorTransition the alpha fade carries visibility; without one, the renderer is toggled.
 */
using UnityEngine;

public class MenuBackdrop : MenuBase
{
	MaterialColorTransition mct;
	Collider thisCollider;
	
	void Awake()
	{	
		mct 		= GetComponent<MaterialColorTransition>();
		thisCollider= GetComponent<Collider>();
		
		if( thisCollider != null )
			thisCollider.enabled = false;
		
		if( mct != null )
			mct.SnapToLowestAlphaColor();
	}
	
	protected override void DisplayMenu()
	{
		if( thisCollider != null)
			thisCollider.enabled = true;
		
		if( mct != null )
			mct.TransitionToHighestAlphaColor();
	 	else
			renderer.enabled = true;
	}
	
	public void InstantDisplay()
	{
		if( thisCollider != null )
			thisCollider.enabled = true;
		
		if( mct != null )
			mct.SnapToHighestAlphaColor();
		
		renderer.enabled = true;
	}
	
	protected override void HideMenu()
	{
		if( thisCollider != null )
			thisCollider.enabled = false;
		
		if( mct != null )
			mct.TransitionToLowestAlphaColor();
		else
			renderer.enabled = false;
	}
	
	/// <summary>
	/// Unlike HideMenu, this leaves the fade colour as it is and turns the renderer off at once.
	/// </summary>
	public void InstantHide()
	{
		if( thisCollider != null )
			thisCollider.enabled = false;
		
		renderer.enabled = false;
	}
}
