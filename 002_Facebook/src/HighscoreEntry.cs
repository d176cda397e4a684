/*
 * A leaderboard row: Display fills the rank, name and score text and activates the row; Hide
 * deactivates it.
 */
using UnityEngine;

public class HighscoreEntry : MonoBehaviour
{
	public TextMesh rankText;
	public TextMesh nameText;
	public TextMesh scoreText;

	public void Display( string rank, string name, string score )
	{
		rankText.text 	= rank;
		nameText.text 	= name;
		scoreText.text 	= score;

		gameObject.SetActive( true );
	}

	public void Hide()
	{
		gameObject.SetActive( false );
	}
}
