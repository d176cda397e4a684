using UnityEngine;

// One set of achievements, a row each: "title ~ description ~ score goal" (rows split by "|").
// icons[ row ] is the row's icon; what has been achieved is kept in PlayerPrefs under achievedPrefName + row.
public class AchievementsIO : StringInfoArrays
{
	public Texture2D[] icons;
	public string achievedPrefName = "Achieved";
	
	public bool HasAchieved( int achievementID )
	{
		return PlayerPrefs.GetInt( achievedPrefName + achievementID ) == 1;
	}
	
	public bool HasAchievedAll()
	{
		return GetTotalAchieved() == GetTotalAchievements();
	}
	
	public int GetTotalAchievements()
	{
		return GetTotalStringArrays();
	}
	
	public int GetTotalAchieved()
	{
		int achieved = 0;
		
		for( int i = 0; i < GetTotalAchievements(); i++ )
		{
			if( HasAchieved( i ) )
				achieved++;
		}
		
		return achieved;
	}
	
	public void CompletedAchievement( int achievementID )
	{
		PlayerPrefs.SetInt( achievedPrefName + achievementID, 1 );
	}
	
	public void ScrapAllAchievements()
	{
		for( int i = 0; i < GetTotalAchievements(); i++ )
			PlayerPrefs.SetInt( achievedPrefName + i, 0 );
	}
	
	// completes the achievement and answers true when the score reaches its goal
	public bool EvaluateScoreAgainstAchievement( int achievementID, int score )
	{
		if( score < GetGoal( achievementID ) )
			return false;
		
		CompletedAchievement( achievementID );
		return true;
	}
	
	public string GetTitle( int achievementID )
	{
		return GetValue( achievementID, 0 );
	}
	
	public string GetDescription( int achievementID )
	{
		return GetValue( achievementID, 1 );
	}
	
	public int GetGoal( int achievementID )
	{
		return int.Parse( GetValue( achievementID, 2 ) );
	}
	
	public Texture2D GetIcon( int achievementID )
	{
		return icons[ achievementID ];
	}
}
