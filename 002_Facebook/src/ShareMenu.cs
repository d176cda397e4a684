/*
 * Shows the best score and offers share buttons: Facebook sends invitations through FBControl, and
 * email opens a composer with store links appended.
 */
using UnityEngine;

public class ShareMenu : MonoBehaviour 
{
	public Scroller scroller;
	public TextMesh scoreText;

	private string emailSubject = "Flappy Death Run";
	private string emailBody = "This is a great little game! Loving the Huge BirdZilla and CatZilla!";

	private string fbShareTitle = "Flappy Death Run";
	private string fbShareMessage = "This is a great little game! Loving the Huge BirdZilla and CatZilla!";

	private string iOSLink = "http://itunes.apple.com/app/id912127410";
	private string androidLink = "https://play.google.com/store/apps/details?id=com.pelrara.flappydeathrun";

	/// <summary>
	/// Refreshes on each enable so a newly saved best shows.
	/// </summary>
	private void OnEnable()
	{
		scoreText.text = ScoreControl.bestScore.ToString();
	}

	public void FacebookPressed()
	{
		if (!scroller.HasScrollerMoved())
		{
			FBControl.SendInvitations(fbShareTitle, fbShareMessage);
		}
	}

	public void TwitterPressed()
	{
		if (!scroller.HasScrollerMoved())
		{
		}
	}

	public void EmailPressed()
	{
		if (!scroller.HasScrollerMoved())
		{
			// Appends both store links for this message only and restores the original body
			// afterwards, so repeated presses don't keep adding links.
			string originalEmailBody = emailBody;
			emailBody += "\n\n";
			emailBody += "iOS: " + iOSLink;
			emailBody += "\n";
			emailBody += "Android: " + androidLink;

			EtceteraAndroid.showEmailComposer(string.Empty, emailSubject, emailBody, true);
			emailBody = originalEmailBody;
		}
	}
}
