// Stand-in for the game's Facebook wrapper (FacebookManager) over the Facebook SDK: one local player whose
// login always succeeds; scores are kept here (tests may add other players'); pictures are blank textures.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using Facebook;
using UnityEngine;

public class FacebookManager
{
	const string playerId = "1000";
	const string playerName = "Player";

	static FacebookManager instance = new FacebookManager();

	public static FacebookManager Instance
	{
		get { return instance; }
	}

	public bool LoggedIn;
	public bool InitCalled;
	List<LeaderboardEntry> scores = new List<LeaderboardEntry>();
	Dictionary<string, Texture2D> pictures = new Dictionary<string, Texture2D>();

	public string UserID
	{
		get { return LoggedIn ? playerId : ""; }
	}

	// Only for tests: a fresh, logged-out stand-in with no scores.
	public static void ResetForTests()
	{
		instance = new FacebookManager();
	}

	// Only for tests: another player's score on the app's leaderboard.
	public static void AddScoreForTests( string id, string name, int score )
	{
		instance.KeepScore( id, name, score );
	}

	public void Initialize( Callback onInit )
	{
		InitCalled = true;
		onInit();
	}

	public void Login( string scope, Callback onSuccess, Callback<string> onFailure )
	{
		LoggedIn = true;
		Debug.Log( "Facebook: logged in as " + playerName + " (" + scope + ")" );
		onSuccess();
	}

	public void PostScore( int score, Callback onSuccess, Callback<string> onFailure )
	{
		if( !LoggedIn )
		{
			onFailure( "Not logged in" );
			return;
		}
		KeepScore( playerId, playerName, score );
		Debug.Log( "Facebook: score " + score + " posted" );
		onSuccess();
	}

	public void RequestScores( Callback<List<LeaderboardEntry>> onScores, Callback<string> onFailure )
	{
		if( !LoggedIn )
		{
			onFailure( "Not logged in" );
			return;
		}
		List<LeaderboardEntry> rows = DeserializeScores( ScoresJson() );
		foreach( LeaderboardEntry row in rows )
			pictures.TryGetValue( row.Id, out row.Picture );
		onScores( rows );
	}

	public void RequestPicture( string id, int width, int height, bool square, Callback<Texture2D> onPicture, Callback<string> onFailure )
	{
		if( !pictures.ContainsKey( id ) )
			pictures[ id ] = new Texture2D( width, height );
		onPicture( pictures[ id ] );
	}

	public void SendInvitations( string message, string title )
	{
		Debug.Log( "Facebook invitation: " + title + ": " + message );
	}

	// The scores kept, high to low, as the Graph API's /app/scores answers them.
	internal string ScoresJson()
	{
		var data = scores.OrderByDescending( e => e.Score ).Select( e => new { score = e.Score, user = new { id = e.Id, name = e.Name } } );
		return JsonSerializer.Serialize( new { data = data } );
	}

	public List<LeaderboardEntry> DeserializeScores( string json )
	{
		List<LeaderboardEntry> rows = new List<LeaderboardEntry>();
		using( JsonDocument doc = JsonDocument.Parse( json ) )
		{
			foreach( JsonElement item in doc.RootElement.GetProperty( "data" ).EnumerateArray() )
			{
				JsonElement user = item.GetProperty( "user" );
				LeaderboardEntry row = new LeaderboardEntry();
				row.Id = user.GetProperty( "id" ).GetString();
				row.Name = user.GetProperty( "name" ).GetString();
				row.Score = item.GetProperty( "score" ).GetInt32();
				row.RankLoc = rows.Count + 1;
				rows.Add( row );
			}
		}
		return rows;
	}

	void KeepScore( string id, string name, int score )
	{
		scores.RemoveAll( e => e.Id == id );
		LeaderboardEntry entry = new LeaderboardEntry();
		entry.Id = id;
		entry.Name = name;
		entry.Score = score;
		scores.Add( entry );
	}
}
