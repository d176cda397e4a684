/*
 * Tracks the current run's score, announcing each change through ScoreChangeEvent, and keeps the
 * best score in secure player prefs.
 */
using UnityEngine;
using System;
using Facebook;

public static class ScoreControl
{
	public static string gameCenterLeaderboardID = "FDRscores_v01";

	public static int currentScore;
	private static string prefScoreName = "HighscorePref";

	public static event Action<int> ScoreChangeEvent;

	/// <summary>
	/// Read from storage on every access, so it reflects the last SaveScore.
	/// </summary>
	public static int bestScore
	{
		get
		{
			return PlayerPrefsSecure.GetInt(prefScoreName);
		}
	}

	public static void ResetCurrentScore()
	{
		currentScore = 0;
	}

	public static void IncrementScore()
	{
		IncrementScore(1);
	}

	public static void IncrementScore(int increment)
	{
		currentScore += increment;

		if (ScoreChangeEvent != null)
		{
			ScoreChangeEvent(currentScore);
		}
	}

	/// <summary>
	/// Always logs the final score; only a strictly higher score is stored as the new best and,
	/// when logged in to Facebook, posted there.
	/// </summary>
	public static void SaveScore()
	{
		FlurryEvent endGameEvent = new FlurryEvent("Score");
		endGameEvent.AddParameter("End Score", currentScore.ToString());
		endGameEvent.LogEvent();

		if (currentScore > bestScore)
		{
			PlayerPrefsSecure.SetInt(prefScoreName, currentScore);

			if (FBControl.loggedIn)
			{
				FacebookManager.Instance.PostScore(currentScore, 
					() => { Debug.Log("Score post successful"); }, 
					(string reason) => { Debug.Log("Score post failed - " + reason); }
				);
			}
		}
	}
}
