/*
 * Lights only the dot that matches the scroller's current node, and the first dot starts lit.
 */
using UnityEngine;

public class PageDotsHandler : MonoBehaviour {
	public Scroller		scroller;
	public PageDot[]	pageDots;
	
	
	void Awake()
	{
		scroller.ScrollerCloserToNewNodeEvent += ChangeDot;
		
		ChangeDot( 0 );
	}
	
	void ChangeDot( int newDot )
	{
		for ( int i = 0; i < pageDots.Length; ++i )
			pageDots[i].On( i == newDot );
	}
}
