// Stand-in for Prime31's AdMob plug-in: banners and interstitials are printed, not shown.
using UnityEngine;

public static class AdMob
{
	static bool bannerShown;
	static bool interstitialReady;

	public static void createBanner( string androidUnitId, string iosUnitId, AdMobBanner type, AdMobLocation location )
	{
		bannerShown = true;
		Debug.Log( "AdMob: banner " + type + " at " + location + " (" + androidUnitId + ")" );
	}

	public static void destroyBanner()
	{
		if( bannerShown )
			Debug.Log( "AdMob: banner removed" );
		bannerShown = false;
	}

	public static void requestInterstital( string androidUnitId, string iosUnitId )
	{
		// The interstitial is ready at once here, whereas the real plug-in reports ready only
		// after the ad has loaded.
		interstitialReady = true;
		Debug.Log( "AdMob: interstitial requested (" + androidUnitId + ")" );
	}

	public static bool isInterstitalReady()
	{
		return interstitialReady;
	}

	public static void displayInterstital()
	{
		if( interstitialReady )
			Debug.Log( "AdMob: interstitial shown" );
		interstitialReady = false;
	}
}
