/*
 * Reveals a string in spriteText one character every charFrequency seconds. ChangeText restarts
 * the reveal, and ForceDialogueComplete shows the whole text at once.
 */
using UnityEngine;
using System.Collections;

public class TextDialogue : MonoBehaviour
{
	public bool atStart;
	public SpriteText spriteText;
	
	public float charFrequency = 0.02f;
	
	string currentText;
	string displayedText;
	
	bool dialogueComplete;
	
	void Start()
	{
		if( atStart )
		{
			DisplayAgain();
		}
	}
	
	public void DisplayAgain()
	{
		ChangeText( spriteText.text );
	}
	
	public void ChangeText( string inText )
	{
		displayedText 		= string.Empty;
		currentText 		= inText;
		
		spriteText.renderer.enabled = true;
		
		StopAllCoroutines();
		StartCoroutine( AnimateText() );
	}
	
	/// <summary>
	/// The loop runs until StopAllCoroutines ends it. For "Hi", H appears at once, Hi one wait
	/// later, and dialogueComplete is then set. An empty string adds nothing and leaves
	/// dialogueComplete false.
	/// </summary>
	IEnumerator AnimateText()
	{
		dialogueComplete = false;
		
		while( true )
		{
			if( !dialogueComplete && displayedText.Length < currentText.Length )
			{
				displayedText += currentText[ displayedText.Length ];
				spriteText.Text = displayedText;
				
				if( displayedText.Length == currentText.Length )
				{
					dialogueComplete = true;			
				}
			}
			
			yield return new WaitForSeconds( charFrequency );
		}
	}
	
	public void ForceDialogueComplete()
	{
		StopAllCoroutines();
		
		displayedText = currentText;
		spriteText.Text = displayedText;
		
		dialogueComplete = true;
	}
	
	public void HideText()
	{
		StopAllCoroutines();
		
		spriteText.renderer.enabled = false;
	}
	
	public bool GetDialogueComplete()
	{
		return dialogueComplete;
	}
}
