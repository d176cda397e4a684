/*
 * Animates a menu in and out by driving every CurveAnimationTransform in cats and an optional
 * alpha fade, and switches guiParent on around the motion. Curve direction backward or SnapToStart
 * gives the shown pose; forward or SnapToEnd gives the hidden one.
 */
using UnityEngine;

public abstract class AnimatedMenuBase : MenuBase
{
	public bool displayOnStart;
	
	public GameObject guiParent;
	public CurveAnimationTransform[] cats;
	
	public MaterialColorTransitionGroup mctg;
	
	/// <summary>
	/// Snapping to shown and then to hidden broadcasts PlaceOnScreen once and leaves every curve at
	/// its end with guiParent inactive. Only after that can displayOnStart animate the menu in.
	/// </summary>
	protected virtual void Start()
	{
		InstantDisplayMenu();
		
		InstantHideMenu();
		
		if( displayOnStart )
			DisplayMenu();
	}
	
	protected override void DisplayMenu()
	{
		if( guiParent != null )
			guiParent.SetActive( true );
		
		for( int i = 0; i < cats.Length; i++ )
		{
			cats[ i ].AnimateTransform( CurveDirection.backward );
		}
		
		if( mctg != null )
			mctg.TransitionToHighestAlphaColor();
	}
	
	protected override void HideMenu()
	{
		for( int i = 0; i < cats.Length; i++ )
		{
			cats[ i ].AnimateTransform( CurveDirection.forward );
		}
		
		if( mctg != null )
			mctg.TransitionToLowestAlphaColor();
	}
	
	public virtual void InstantHideMenu()
	{
		for( int i = 0; i < cats.Length; i++ )
		{
			cats[ i ].SnapToEnd();
		}
		
		if( guiParent != null )
		    guiParent.SetActive( false );
	}
	
	public virtual void InstantDisplayMenu()
	{
		if( guiParent != null )
			guiParent.SetActive( true );
			
		for( int i = 0; i < cats.Length; i++ )
		{
			cats[ i ].SnapToStart();
		}
		
		BroadcastMessage( "PlaceOnScreen", SendMessageOptions.DontRequireReceiver );
	}
}
