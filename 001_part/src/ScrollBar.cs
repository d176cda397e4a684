/*
 * Moves a bar along one local axis to follow the scroller's progress, and shows its renderer
 * whenever the scroller is not inactive. Optionally, it fades the bar group in and out as the
 * scroller becomes active or inactive.
 */
using UnityEngine;

public class ScrollBar : MonoBehaviour
{
	public ScrollDirection 	scrollDirection;
	public Transform 		scrollBarTransform;
	public Vector2			scrollLimits;
	
	public Scroller			scroller;
	
	public bool				onlyShowWhenScrollerActive;
	
	private Renderer 		scrollBarRenderer;
	bool isVisible;
	
	MaterialColorTransitionGroup mctg;
	
	void Awake()
	{
		scrollBarRenderer = scrollBarTransform.renderer;
		
		if( onlyShowWhenScrollerActive == true )
		{
			mctg = GetComponent<MaterialColorTransitionGroup>();
			mctg.SnapToLowestAlphaColor();
		}
	}
	
	void Update()
	{
		if( scroller.GetState() != ScrollerState.inactive ) {
			
			if( scrollBarRenderer.enabled == false )
				scrollBarRenderer.enabled = true;
			
			float percentScrollerAt = scroller.GetScrollerPercentage();
			
			// Lerp maps progress onto scrollLimits: limits (2, -2) and progress 0.25 place the bar
			// at 1.
			float barPos = Mathf.Lerp( scrollLimits.x, scrollLimits.y, percentScrollerAt );
			
			if( scrollDirection == ScrollDirection.horizontal )
				scrollBarTransform.localPosition = new Vector3( barPos, scrollBarTransform.localPosition.y, scrollBarTransform.localPosition.z );
		
			if( scrollDirection == ScrollDirection.vertical )
				scrollBarTransform.localPosition = new Vector3( scrollBarTransform.localPosition.x, barPos, scrollBarTransform.localPosition.z );
			
		}
		else if( scrollBarRenderer.enabled == true )
		{
			scrollBarRenderer.enabled = false;
		}
		
		
		
		if( onlyShowWhenScrollerActive == true )
		{
			// isVisible records the last fade requested, so a transition starts only when
			// IsScrollerActive changes and not on every frame.
			if( isVisible == false )
			{
				if( scroller.IsScrollerActive() == true )
				{
					mctg.TransitionToHighestAlphaColor();
					
					isVisible = true;
				}
			}
			else
			{
				if( scroller.IsScrollerActive() == false )
				{
					mctg.TransitionToLowestAlphaColor();
					
					isVisible = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Relies on mctg, which Awake looks up only when onlyShowWhenScrollerActive is set.
	/// </summary>
	public void Show()
	{
		isVisible = true;
		mctg.SnapToHighestAlphaColor();
	}
}
