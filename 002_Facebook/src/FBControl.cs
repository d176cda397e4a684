/*
 * Wraps Facebook login, leaderboard fetching and invitations in static events and properties. A
 * successful init or login leads to RequestUpdatedLeaderboard, which refills _leaderboard, caches
 * the raw reply in PlayerPrefs and requests profile pictures. The leaderboard property falls back
 * to that cache while nothing has been fetched.
 */
using UnityEngine;
using Facebook;
using System.Collections.Generic;

public static class FBControl
{
	public static event System.Action LoginSuccessEvent;
	public static event System.Action LoginFailedEvent;

	public static event System.Action LeaderboardUpdateEvent;
	private static List<LeaderboardEntry> _leaderboard;
	/// <summary>
	/// PlayerPrefs key under which the raw score-request text is kept between sessions.
	/// </summary>
	private static string cachedLeaderboardPref = "cachedLeaderboardPref";


	public static bool loggedIn
	{
		get
		{
			return FacebookManager.Instance.LoggedIn;
		}
	}

	public static void Initialize()
	{
		FacebookManager facebookManager = FacebookManager.Instance;

		if (!facebookManager.InitCalled)
		{
			facebookManager.Initialize(FacebookInitSuccess);
		}
	}

	private static void FacebookInitSuccess()
	{
		// Only an already logged-in session triggers the leaderboard fetch and the success event;
		// otherwise nothing happens until Login is called.
		if (FacebookManager.Instance.LoggedIn)
		{
			RequestUpdatedLeaderboard();

			if (LoginSuccessEvent != null)
			{
				LoginSuccessEvent();
			}
		}
	}

	public static void Login()
	{
		FacebookManager.Instance.Login(
			"email,publish_actions", 
			LoginSuccessCallback, 
			LoginFailedCallback
		);
	}

	public static void Login(Facebook.Callback loginSuccessCallback, Facebook.Callback<string> loginFailedCallback)
	{
		FacebookManager.Instance.Login(
			"email,publish_actions", 
			loginSuccessCallback, 
			loginFailedCallback
		);
	}

	private static void LoginSuccessCallback()
	{
		if (LoginSuccessEvent != null)
		{
			LoginSuccessEvent();
		}

		RequestUpdatedLeaderboard();
	}

	private static void LoginFailedCallback(string reason)
	{
		Debug.LogError("FB failed login - " + reason);

		if (LoginFailedEvent != null)
		{
			LoginFailedEvent();
		}
	}

	public static void RequestUpdatedLeaderboard()
	{
		// Two requests run independently: this one refreshes the list and its cache and fetches
		// pictures, while RequestScores below replaces the list again and is the only path that
		// raises LeaderboardUpdateEvent.
		FB.API("/app/scores?fields=score,user.limit(30)", Facebook.HttpMethod.GET, (result) =>
			{
				if (result.Error != null)
				{
					Debug.LogError(result.Error);
				}
				else
				{
					_leaderboard = FacebookManager.Instance.DeserializeScores(result.Text);
					PlayerPrefs.SetString(cachedLeaderboardPref, result.Text);
					RetrievePhotos();
				}
			}
		);

		FacebookManager.Instance.RequestScores(
			(updatedLeaderboard) =>
			{
				_leaderboard = updatedLeaderboard;

				if (LeaderboardUpdateEvent != null)
				{
					LeaderboardUpdateEvent();
				}
			},
			(reason) => {}
		);
	}

	public static void RetrievePhotos()
	{
		foreach (LeaderboardEntry entry in _leaderboard)
		{
			bool alreadyRetrieved = false;
			for (int i = 0; i < _leaderboard.Count; i++)
			{
				if (_leaderboard[i].Id == entry.Id && _leaderboard[i].Picture != null)
				{
					alreadyRetrieved = true;
				}
			}

			if (!alreadyRetrieved)
			{
				LeaderboardEntry lbEntry = entry;
				FacebookManager.Instance.RequestPicture(
					entry.Id,
					64, 64,
					false,
					(texture) =>
					{
						// Copies the downloaded texture onto the first entry with the same id in
						// whatever list _leaderboard holds when the reply arrives.
						lbEntry.Picture = texture;
						for (int i = 0; i < _leaderboard.Count; i++)
						{
							if (_leaderboard[i].Id == lbEntry.Id)
							{
								_leaderboard[i].Picture = lbEntry.Picture;
								break;
							}
						}
					},
					(reason) => {}
				);
			}
		}
	}

	public static List<LeaderboardEntry> leaderboard
	{
		get
		{
			if (_leaderboard == null)
			{
				string cachedLeaderboardStr = PlayerPrefs.GetString(cachedLeaderboardPref);
				if (!string.IsNullOrEmpty(cachedLeaderboardStr))
				{
					_leaderboard = FacebookManager.Instance.DeserializeScores(cachedLeaderboardStr);
				}
			}
			return _leaderboard;
		}
	}

	/// <summary>
	/// Reads _leaderboard directly rather than through the cache-loading property, and returns the
	/// picture of the first entry with exactly that score, or null when none has one.
	/// </summary>
	public static Texture2D GetPhotoForMatchingScore(int score)
	{
		foreach (LeaderboardEntry entry in _leaderboard)
		{
			if (entry.Score == score && entry.Picture != null)
			{
				return entry.Picture;
			}
		}
		return null;
	}

	public static string userId
	{
		get
		{
			return FacebookManager.Instance.UserID;
		}
	}

	/// <summary>
	/// When logged out, logs in first and sends only on success; a failed login goes through the
	/// same error path as Login.
	/// </summary>
	public static void SendInvitations(string inviteTitle, string inviteMessage)
	{
		if (!FacebookManager.Instance.LoggedIn)
		{
			Login(
				() => 
				{ 
					FacebookManager.Instance.SendInvitations(inviteMessage, inviteTitle);
				}, 
				(reason) => 
				{
					LoginFailedCallback(reason);
				}
			);
		}
		else
		{
			FacebookManager.Instance.SendInvitations(inviteMessage, inviteTitle);
		}
	}
}
