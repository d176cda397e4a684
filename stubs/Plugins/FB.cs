// Stand-in for the Facebook SDK's FB.API: "/app/scores..." answers the scores the FacebookManager stand-in keeps,
// as Graph-style JSON, once the player is logged in; other queries answer an error.
using Facebook;

public static class FB
{
	public static void API( string query, HttpMethod method, Callback<FBResult> callback )
	{
		FBResult result = new FBResult();
		if( !FacebookManager.Instance.LoggedIn )
			result.Error = "Not logged in";
		else if( method == HttpMethod.GET && query.StartsWith( "/app/scores" ) )
			result.Text = FacebookManager.Instance.ScoresJson();
		else
			result.Error = "Unsupported query: " + query;
		callback( result );
	}
}
