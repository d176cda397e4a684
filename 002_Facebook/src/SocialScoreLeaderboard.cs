/*
 * Each time it is enabled, shows the coming-soon text and hides the connect button.
 */
using UnityEngine;

public class SocialScoreLeaderboard : MonoBehaviour 
{
	public GameObject comingSoonText;
	public GameObject connectButton;

	private void OnEnable()
	{
		comingSoonText.SetActive(true);
		connectButton.SetActive(false);
	}
}
