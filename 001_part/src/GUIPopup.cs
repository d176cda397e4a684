/*
 * Shows and hides a text popup by running one CurveAnimationTransform, backward to show and
 * forward to hide, and shows or hides an optional MenuBackdrop alongside it. A timed request made
 * while the popup is not fully hidden waits for it to finish hiding.
 */
using UnityEngine;
using System.Collections;

public class GUIPopup : MenuBase
{
	public CurveAnimationTransform curveAnimationTransform;
	public SpriteText spriteText;
	public bool queueTimedPopupCalls = false;
	
	public MenuBackdrop backdrop;
	
	MaterialColorTransition backdropMaterialColorTransition;
	
	void Awake()
	{
		if( backdrop != null )
			backdropMaterialColorTransition = backdrop.GetComponent<MaterialColorTransition>();
	}
	
	protected override void DisplayMenu()
	{
		curveAnimationTransform.AnimateTransform( CurveDirection.backward );
		
		if( backdrop != null )
		{
			backdrop.Display();
		}
	}
	
	public void Display( string displayText )
	{
		ChangeText( displayText );
		Display();
	}
	
	public void DisplayTimed( float timeToDisplay )
	{
		DisplayTimed( spriteText.Text, timeToDisplay );
	}
	
	public void DisplayTimed( string displayText, float timeToDisplay )
	{
		StartCoroutine( DisplayOnTimer( displayText, timeToDisplay ) );
	}
	
	/// <summary>
	/// Polls with zero-second waits until GetIsHidden holds. Then it sets the text, shows the
	/// popup, waits timeToDisplay seconds and hides it.
	/// </summary>
	IEnumerator DisplayOnTimer( string displayText, float timeToDisplay )
	{
		while( !GetIsHidden() )
		{
			yield return new WaitForSeconds( 0 );
		}
		
		Display( displayText );
		
		yield return new WaitForSeconds( timeToDisplay );
		
		Hide();
	}
	
	/// <summary>
	/// Needs the backdrop MaterialColorTransition that Awake looked up. The instant paths switch
	/// the backdrop's collider and renderer directly.
	/// </summary>
	public void InstantDisplay()
	{
		curveAnimationTransform.SnapToStart();
		
		if( backdrop != null )
		{
			backdrop.collider.enabled = true;
			backdrop.renderer.enabled = true;
			backdropMaterialColorTransition.SnapToHighestAlphaColor();
		}
	}
	
	protected override void HideMenu()
	{
		curveAnimationTransform.AnimateTransform( CurveDirection.forward );
		
		if( backdrop != null )
		{
			backdrop.Hide();
		}
	}
	
	public void InstantHide()
	{
		curveAnimationTransform.SnapToEnd();
		
		if( backdrop != null )
		{
			backdrop.collider.enabled = false;
			backdrop.renderer.enabled = false;
		}
	}
	
	public void ChangeText( string updatedText )
	{
		spriteText.Text = updatedText;
	}
	
	public float GetTransitionTime()
	{
		return curveAnimationTransform.GetAnimationLength();
	}
	
	public bool GetIsMoving()
	{
		if( curveAnimationTransform.GetCurveDirection() == CurveDirection.none )
			return false;
		else
			return true;
	}
	
	/// <summary>
	/// Hidden means the timer sits exactly at the animation length with direction none, e.g. timer
	/// 0.5 of length 0.5. While a hide is still running, the popup counts as not hidden.
	/// </summary>
	public bool GetIsHidden()
	{
		float curPos   = curveAnimationTransform.GetAnimationTimer();
		float maxPos   = curveAnimationTransform.GetAnimationLength();
		
		if( curPos == maxPos && !GetIsMoving() )
			return true;
		else
			return false;
	}
}
