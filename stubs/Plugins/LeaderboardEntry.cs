// Stand-in for the Facebook leaderboard row the game's Facebook wrapper gives.
using UnityEngine;

public class LeaderboardEntry
{
	public string Id;
	public string Name;
	public int Score;
	public int RankLoc;
	public Texture2D Picture;
}
