// Stand-in for the Flurry analytics event: logging it prints its name and parameters.
using UnityEngine;

public class FlurryEvent
{
	string eventName;
	string parameters = "";

	public FlurryEvent( string name )
	{
		eventName = name;
	}

	public void AddParameter( string key, string value )
	{
		parameters += ( parameters.Length > 0 ? ", " : "" ) + key + ": " + value;
	}

	public void LogEvent()
	{
		Debug.Log( "Flurry event: " + eventName + " {" + parameters + "}" );
	}
}
