/*
 * Stacks SpriteTexts top to bottom and sizes the scroller's range to their total height,
 * reformatting after each text change. FormatTextBox measures the texts, places each one below the
 * one before, then sets the scroll limits to zero or to height plus bufferAtEnd. It restarts the
 * scroller unless AllowScroll has blocked it.
 */
using UnityEngine;
using System.Collections;

public class TextBox : MonoBehaviour
{
	public float bufferAtEnd;
	public SpriteText[] spriteTexts;
	public float spaceBetweenTexts;
	public Scroller scroller;
	
	bool scrollBlock;
	
	void Start()
	{
		StartCoroutine( FormatTextBox() );
	}
	
	void Display()
	{
			scroller.CalculateScrollLimits();
	}
	
	public void ChangeText( string newText )
	{
		int[] arrayIndexes   	= new int[]{ 0 };
		string[] arrayStrings 	= new string[] { newText };
		
		ChangeText( arrayIndexes, arrayStrings );
	}
	
	/// <summary>
	/// Indexes and strings are parallel arrays, and strings needs an entry for each index.
	/// </summary>
	public void ChangeText( int[] spriteTextIndexes, string[] strings )
	{
		for( int i = 0; i < spriteTextIndexes.Length; i++ )
		{
			spriteTexts[ spriteTextIndexes[ i ] ].Text = strings[ i ]; 
		}
		StartCoroutine( FormatTextBox() );
	}
	
	public IEnumerator FormatTextBox()
	{
		// Yields once, so measuring happens on a later frame than the text assignment.
		yield return new WaitForSeconds( 0 );
		
		float textHeight 			= GetTotalTextHeight();
		float endScrollLimit 		= Mathf.Clamp( textHeight + bufferAtEnd, 0, Mathf.Infinity );
		
		//position text elements
		int textsLength = spriteTexts.Length;
		for( int i = 1; i < textsLength; i++ )
		{
			Vector3 thisPos = spriteTexts[ i ].gameObject.transform.position;
			Vector3 prevPos = spriteTexts[ i - 1 ].gameObject.transform.position;
			
			float prevTextHeight = spriteTexts[ i - 1 ].gameObject.renderer.bounds.size.y;
			
			// Each text goes below the previous one by that text's world height plus the spacing:
			// previous at y 0, height 2, spacing 0.5 gives y -2.5.
			spriteTexts[ i ].gameObject.transform.position = new Vector3( thisPos.x, prevPos.y - prevTextHeight - spaceBetweenTexts, thisPos.z );
		}
		
		//update scroller
		if( endScrollLimit <= 0 )
		{
			//remove scroller if there aren't any limits
			scroller.SetManualScrollLimits( new Vector2( 0, 0 ) );
			// Reached only when height plus buffer is zero after the clamp. The scroller is
			// stopped and, after one more yield, snapped to its start.
			scroller.StopScroller();
			yield return new WaitForSeconds( 0 );
			scroller.SnapToStart();
		}
		else
		{
			scroller.manualScrollLimits = new Vector2( 0, endScrollLimit );
			scroller.CalculateScrollLimits();
			scroller.StopScroller();
			yield return new WaitForSeconds( 0 );
			scroller.SnapToStart();
			
			if( !scrollBlock )
			{
				scroller.StartScroller();
			}
		}
	}
	
	float GetTotalTextHeight()
	{
		float totalTextHeight = 0;
		int textsLength = spriteTexts.Length;
		
		for( int i = 0; i < textsLength; i++ )
		{
			float textHeight 	= spriteTexts[ i ].gameObject.renderer.bounds.size.y;
			// Dividing by the parent's world y scale turns the world-space bounds height into the
			// parent's local units.
			float parentScale 	= 1f / spriteTexts[ i ].gameObject.transform.parent.lossyScale.y;
			
			float adjustedHeight = textHeight * ( parentScale );
			
			totalTextHeight += adjustedHeight + spaceBetweenTexts;
			
			// Each text adds its height plus one spacing, and the last removes one spacing when
			// there are several: heights 1, 2 and 1 with spacing 0.5 give 5.
			if( i == spriteTexts.Length - 1 && i > 0 ) totalTextHeight -= spaceBetweenTexts;
		}
		
		return totalTextHeight;
	}
	
	public void ChangeTextRandomGibberish()
	{
		
		// Writes 50 to 499 random lowercase letters into texts 1, 3 and 5, so at least six texts
		// are needed.
		int[] spriteTextIndexes = new int[]{ 1, 3, 5 };
		string[] words  = new string[ spriteTextIndexes.Length ];
		
		for( int j = 0; j < spriteTextIndexes.Length; j++ )
		{
			string word = string.Empty;
			int letterCount = Random.Range( 50, 500 );
			
			for( int i = 0; i < letterCount; i++ )
			{
				int num = Random.Range( 0, 26 );                
                char letter = (char)( 'a' + num );
				
				word += letter;
			}
			
			words[ j ] = word;
		}
		
		ChangeText( spriteTextIndexes, words );
	}
	
	public void AllowScroll( bool enable )
	{
		if( enable == true )
		{
			if( scroller.manualScrollLimits.y > 0 ) 
				scroller.StartScroller();	
		}
		else
			scroller.StopScroller();
		
		// scrollBlock keeps FormatTextBox from restarting the scroller after later text changes
		// while scrolling is disabled.
		scrollBlock = !enable;
	}
}
