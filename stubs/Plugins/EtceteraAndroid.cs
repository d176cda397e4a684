// Stand-in for Prime31's EtceteraAndroid plug-in: the email composer and web view are printed with their arguments.
using UnityEngine;

public static class EtceteraAndroid
{
	public static void showEmailComposer( string toAddress, string subject, string body, bool isHTML )
	{
		Debug.Log( "Email composer: to '" + toAddress + "' subject '" + subject + "' html " + isHTML + " body '" + body.Replace( "\n", "\\n" ) + "'" );
	}

	public static void showCustomWebView( string url, bool disableTitle, bool disableBackButton )
	{
		Debug.Log( "Web view: " + url );
	}
}
