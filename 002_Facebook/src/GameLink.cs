/*
 * Opens a linked game's Android page in an in-app web view and logs an analytics event naming the
 * game.
 */
using UnityEngine;

public class GameLink : MonoBehaviour {

	public string gameName;
	public string urlIOS;
	public string urlAndroid;

	public void ButtonPressed()
	{
		EtceteraAndroid.showCustomWebView(urlAndroid, false, false);

		FlurryEvent otherGamesEvent = new FlurryEvent("Other Games");
		otherGamesEvent.AddParameter("Pressed Other Game", gameName);
		otherGamesEvent.LogEvent();
	}
}
