/*
 * Routes achievement queries and updates to one of several AchievementsIO sets, chosen by the
 * index achievementType, and reports newly met goals through the CompletedAchievement event. Every
 * method indexes achievementSets directly, so a type outside 0 to Length-1 throws.
 * EvaluateScoreAgainstAchievementType only raises the event. Marking an achievement complete is a
 * separate step, done through SetAchievementComplete.
 */
using UnityEngine;

public abstract class AchievementGroupControl : MonoBehaviour 
{
	public AchievementsIO[] achievementSets;

	public event System.Action<int, int> CompletedAchievement;

	public bool HasAchieved(int achievementType, int achievementID)
	{
		if (achievementSets[achievementType].HasAchieved(achievementID))
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public bool HasAchievedAll(int achievementType)
	{
		return achievementSets[achievementType].HasAchievedAll();
	}

	/// <summary>
	/// True only when every set reports all achieved; an empty achievementSets array yields true.
	/// </summary>
	public bool HasAchievedAll()
	{
		foreach(AchievementsIO io in achievementSets)
		{
			if(!io.HasAchievedAll())
			{
				return false;
			}
		}
		return true;
	}

	public int GetTotalAchievements(int achievementType)
	{
		return achievementSets[achievementType].GetTotalAchievements();
	}

	public int GetTotalAchieved(int achievementType)
	{
		return achievementSets[achievementType].GetTotalAchieved();
	}

	public void SetAchievementComplete(int achievementType, int achievementID)
	{
		achievementSets[achievementType].CompletedAchievement(achievementID);
	}



	public void WipeAchievements()
	{
		for (int i = 0; i < achievementSets.Length; i++)
		{
			achievementSets[i].ScrapAllAchievements();
		}
	}

	public int GetTotalAchievementGroups()
	{
		return achievementSets.Length;
	}

	public int GetAchievementGoal(int achievementType, int achievementID)
	{
		return achievementSets[achievementType].GetGoal(achievementID);
	}

	/// <summary>
	/// Walks every achievement ID in the chosen set and skips the ones already achieved. It raises
	/// CompletedAchievement with (type, ID) for each one that EvaluateScoreAgainstAchievement
	/// accepts, so one score can fire the event several times.
	/// </summary>
	public void EvaluateScoreAgainstAchievementType(int achievementType, int score)
	{
		for (int achievementID = 0; achievementID < achievementSets[achievementType].GetTotalAchievements(); achievementID++)
		{
			if(!achievementSets[achievementType].HasAchieved(achievementID))
			{
				if(achievementSets[achievementType].EvaluateScoreAgainstAchievement(achievementID, score))
				{
					if (CompletedAchievement != null)
					{
						CompletedAchievement(achievementType, achievementID);
					}
				}
			}
		}
	}

	public string GetTitle(int achievementType, int achievementID)
	{
		return achievementSets[achievementType].GetTitle(achievementID);
	}
	public string GetDescription(int achievementType, int achievementID)
	{
		return achievementSets[achievementType].GetDescription(achievementID);
	}
	public int GetGoal(int achievementType, int achievementID)
	{
		return achievementSets[achievementType].GetGoal(achievementID);
	}
	public Texture2D GetIcon(int achievementType, int achievementID)
	{
		return achievementSets[achievementType].GetIcon(achievementID);
	}
}
