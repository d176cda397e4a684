/*
 * Switches between the Facebook and platform score panels and fills the Facebook panel's fixed row
 * slots from FBControl's leaderboard whenever it reports an update. The connected view replaces
 * the connect prompt once a leaderboard exists.
 */
using UnityEngine;
using Facebook;

public class ScoreMenu : MonoBehaviour 
{
	public GameObject socialScoreMenu;
	public GameObject facebookMenu;
	public GameObject preConnectedMenuObject;
	public GameObject connectedMenuObject;
	public Scroller mainScroller;
	public HighscoreEntry[] highscoreEntries;
	public ToggleGameObjects facebookSelectToggle;
	public ToggleGameObjects socialScoreSelectToggle;

	private void Awake()
	{
		preConnectedMenuObject.SetActive(true);
		connectedMenuObject.SetActive(false);
		// Paired with the removal in OnDestroy rather than OnDisable, so updates still arrive
		// while the menu is disabled.
		FBControl.LeaderboardUpdateEvent += UpdateFacebookScoreboard;
	}

	private void OnEnable()
	{
	}

	private void OnDestroy()
	{
		FBControl.LeaderboardUpdateEvent -= UpdateFacebookScoreboard;
	}

	public void FBConnectPressed()
	{
		if (!mainScroller.HasScrollerMoved())
		{
			FlurryEvent socialLoginEvent = new FlurryEvent("Social Login");
			socialLoginEvent.AddParameter("Network", "Facebook");
			socialLoginEvent.LogEvent();
			FBControl.Login();
		}
	}

	public void SocialScoreConnectPressed()
	{
		if (!mainScroller.HasScrollerMoved())
		{
		}
	}

	public void ShowPlatformSocialScoreLeaderboard()
	{
		if (!mainScroller.HasScrollerMoved())
		{
			socialScoreSelectToggle.EnableObject(1);
			facebookSelectToggle.EnableObject(0);

			facebookMenu.SetActive(false);
			socialScoreMenu.SetActive(true);
		}
	}

	public void ShowFacebookLeaderboard()
	{
		if (!mainScroller.HasScrollerMoved())
		{
			socialScoreSelectToggle.EnableObject(0);
			facebookSelectToggle.EnableObject(1);

			facebookMenu.SetActive(true);
			socialScoreMenu.SetActive(false);
		}
	}

	private void UpdateFacebookScoreboard()
	{
		if (FBControl.leaderboard != null)
		{
			preConnectedMenuObject.SetActive(false);
			connectedMenuObject.SetActive(true);

			bool useDefaultListing = false;
			int numEntriesDisplayed = 0;
			for (int entryIndex = 0; entryIndex < FBControl.leaderboard.Count && entryIndex < highscoreEntries.Length; entryIndex++)
			{
				numEntriesDisplayed++;
				// Uppercases the name in the shared leaderboard list itself, so other readers of
				// FBControl.leaderboard see the change.
				FBControl.leaderboard[entryIndex].Name = FBControl.leaderboard[entryIndex].Name.ToUpper();

				LeaderboardEntry entry = FBControl.leaderboard[entryIndex];
				if (entry.Id == FBControl.userId)
				{
					useDefaultListing = true;
				}

				// When the last slot is reached without having shown the user, that slot shows the
				// user's entry with its own RankLoc if the user is anywhere in the list; otherwise
				// it shows the entry at that index.
				if (!useDefaultListing && entryIndex == highscoreEntries.Length - 1)
				{
					bool userOutsideTopTen = false;
					foreach (LeaderboardEntry leaderboardEntry in FBControl.leaderboard)
					{
						if (leaderboardEntry.Id == FBControl.userId)
						{
							userOutsideTopTen = true;
							highscoreEntries[highscoreEntries.Length - 1].Display( leaderboardEntry.RankLoc.ToString(), leaderboardEntry.Name.ToString(), leaderboardEntry.Score.ToString() );
						}
					}
					if (!userOutsideTopTen)
					{
						highscoreEntries[entryIndex].Display( 10.ToString(), entry.Name.ToString(), entry.Score.ToString() );
					}
				}
				else
				{
					// Tied scores share the rank of the earliest entry with that score: for scores
					// 50, 40, 40 the third starts at rank 3, then j=1 matches and sets 2, so ranks
					// read 1, 2, 2.
					int rank = entryIndex + 1;
					for (int j = entryIndex - 1; j > -1; j--)
					{
						if (entry.Score == FBControl.leaderboard[j].Score)
						{
							rank = j + 1;
						}
					}

					highscoreEntries[entryIndex].Display( rank.ToString(), entry.Name.ToString(), entry.Score.ToString() );
				}
			}

			// Slots beyond the list length are hidden; a three-entry list leaves every slot from
			// index 3 on hidden.
			if (numEntriesDisplayed < highscoreEntries.Length)
			{
				for (int i = numEntriesDisplayed; i < highscoreEntries.Length; i++)
				{
					highscoreEntries[i].Hide();
				}
			}
		}
	}
}
