using UnityEngine;

public static class Statics {

	public static string infinityString = "<"; //NOTE: font only supports this character for infinity

	public static string totalPlaysSessionKey = "TotalPlaysThisSession";

	public static string iTunesAppId = "ITUNES_APP_ID";

	/// <summary>
	/// AppControl compares this against purchase ids to remove the banner.
	/// </summary>
	public static string adRemovePurchase {
		get {
			return "remove_ads_01.fdr";
		}
	}

}
