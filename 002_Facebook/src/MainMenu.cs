/*
 * The home menu. It shows and hides by activating its object, raises PlayGameEvent for listeners,
 * toggles audio, and selects or unlocks characters from their buttons.
 */
using UnityEngine;

public class MainMenu : MenuBase
{
	public static MainMenu inst;

	public event System.Action PlayGameEvent;

	public Scroller scroller;

	void Awake()
	{
		inst = this;
	}

	public void Enable( bool enable )
	{
		if( enable )
			Display();
		else
			Hide();
	}

	protected override void DisplayMenu()
	{
		gameObject.SetActive( true );
	}

	protected override void HideMenu()
	{
		gameObject.SetActive( false );
	}

	public void PlayPressed()
	{
		if( PlayGameEvent != null )
			PlayGameEvent();
	}

	public void AudioPressed()
	{
		AudioControl.ToggleAudio();
	}

	//character buttons: their ButtonIDRouter id is the character
	public override void MenuElementInteraction( int menuElementID )
	{
		// When the scroller has moved, the release is taken as the end of a drag, not a pick.
		if( scroller.HasScrollerMoved() )
			return;

		CharacterControl.Character character = (CharacterControl.Character)menuElementID;

		// An unlock is attempted only for a locked character; the change happens if the character
		// is already unlocked or the unlock succeeds.
		if( CharacterControl.IsCharacterUnlocked( character ) || CharacterControl.UnlockCharacter( character ) )
			CharacterControl.ChangeCharacter( character );
	}
}
