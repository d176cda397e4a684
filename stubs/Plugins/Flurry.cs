// Stand-in for the Flurry analytics plug-in: a session start is printed.
using UnityEngine;

public static class Flurry
{
	public static void StartSession( string androidApiKey, string iosApiKey )
	{
		Debug.Log( "Flurry: session started (" + androidApiKey + ")" );
	}
}
