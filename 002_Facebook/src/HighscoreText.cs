/*
 * Refreshes the text to the stored best score each time it is enabled.
 */
using UnityEngine;

public class HighscoreText : MonoBehaviour 
{
	public TextMesh text;

	void OnEnable()
	{
		text.text = ScoreControl.bestScore.ToString();
	}
}
