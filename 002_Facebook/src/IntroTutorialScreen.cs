/*
 * Intro menu where the player chooses tap or hold control and picks one of the slow-down button
 * positions. The chosen button index is saved to PlayerPrefs each time it is selected and is
 * restored when the menu opens. When the menu hides, the index is turned into a corner for
 * GameInput's touch area.
 */
using UnityEngine;

public class IntroTutorialScreen : AnimatedMenuBase {
	
	private const string lastSlowDownPrefName = "LastSlowDown";	
	
	public SlowDownButton[] slowDownButtons;
	public GameInput gameInput;
		
	public event System.Action TapPressedEvent;
	public event System.Action HoldPressedEvent;
	
	void Awake()
	{
		mctg.SnapToLowestAlphaColor();
	}
	
	protected override void DisplayMenu()
	{
		base.DisplayMenu();
		
		ReadySlowDownButtons();
	}
	
	protected override void HideMenu()
	{
		base.HideMenu ();
				
		HideSlowDownButtons();
		
		// GetInt returns 0 for a missing key, so the default is bottom-left; note that 2 maps to
		// bottom-right and 3 to top-right, and any other value leaves the area unchanged.
		switch (PlayerPrefs.GetInt(lastSlowDownPrefName))
		{
		case 0:
			gameInput.SetButtonAreaBottomLeft();
			break;
		case 1:
			gameInput.SetButtonAreaTopLeft();
			break;
		case 2:
			gameInput.SetButtonAreaBottomRight();
			break;
		case 3:
			gameInput.SetButtonAreaTopRight();
			break;
		}
	}
	
	void ReadySlowDownButtons()
	{
		for(int i = 0; i < slowDownButtons.Length; ++i)
		{
			// Each ID equals the button's array index, which is what MenuElementInteraction
			// compares against.
			slowDownButtons[i].SetID(i);
		}
		
		// Reapplies the saved choice so the previously chosen button shows as selected.
		MenuElementInteraction(PlayerPrefs.GetInt(lastSlowDownPrefName));
	}
	
	void HideSlowDownButtons()
	{
		for(int i = 0; i < slowDownButtons.Length; ++i)
		{
			slowDownButtons[i].Hide();
		}
	}
	
	
	#region button callbacks
	public void TapPressed()
	{
		if(TapPressedEvent != null) TapPressedEvent();
	}
		
	public void HoldPressed()
	{
		if(HoldPressedEvent != null) HoldPressedEvent();
	}
	#endregion
	
		
	#region Overriden Functions from MenuBase
	public override void MenuElementInteraction (int menuElementID)
	{
		PlayerPrefs.SetInt(lastSlowDownPrefName, menuElementID);
		
		//Select/Deselect buttons
		for(int i = 0; i < slowDownButtons.Length; ++i)
		{
			// Only the button matching the ID is selected; an ID outside the range deselects every
			// button.
			slowDownButtons[i].Select(i == menuElementID);
		}
	}
	#endregion
}
