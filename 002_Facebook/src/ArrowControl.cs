/*
 * Keeps the left and right arrows in step with the scroller's page. Each arrow press moves the
 * page by one, and scroller events set the page directly.
 */
using UnityEngine;

public class ArrowControl : MonoBehaviour {
	
	public Scroller		scroller;
	public GameObject	leftArrowObject;
	public GameObject	rightArrowObject;
	private int			currentPage;
	
	void Awake()
	{
		scroller.ScrollerCloserToNewNodeEvent += PageChange;
		
		// currentPage is still zero here, so the left arrow starts hidden.
		PageChange(currentPage);
	}
	
	void PageChange( int newPage )
	{
		currentPage = newPage;

		// show / hide arrows
		leftArrowObject.SetActive( newPage != 0 );
		rightArrowObject.SetActive( newPage != scroller.nodes.Length - 1 );
	}
	
	public void LeftArrowPressed()
	{
		currentPage--;
		scroller.LerpToNode( currentPage );
		
		PageChange( currentPage );
	}
	
	public void RightArrowPressed()
	{
		currentPage++;
		scroller.LerpToNode( currentPage );
		
		PageChange( currentPage );
	}
}
