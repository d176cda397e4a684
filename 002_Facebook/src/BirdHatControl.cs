/*
 * Thin wrapper over HatManager that remembers the last hat name shown, so it can be reported when
 * the hat is lost; all hats are hidden at Start.
 */
using UnityEngine;

public class BirdHatControl : MonoBehaviour {
	
	public HatManager hatManager;

	private string _displayedHat;
	public string displayedHat
	{
		get
		{
			return _displayedHat;
		}
	}
	
	void Start()
	{
		HideHats();
	}
	
	public void DisplayHat(string hatName)
	{
		_displayedHat = hatName;
		hatManager.DisplayHat(hatName);
	}
	
	/// <summary>
	/// The remembered name is kept after hiding.
	/// </summary>
	public void HideHats()
	{
		hatManager.HideAllHats();
	}
}
