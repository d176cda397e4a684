/*
 * Moves the player between the menu and the additively loaded Game scene, and ties in ads,
 * purchases and analytics. Play, replay and home requests each run a coroutine that shows the
 * loading screen, waits 0.3 s, changes the scene content and hides the screen again. Listeners on
 * GameControl.inst are removed before DestroyGame and added again after a reload, so they follow
 * the new instance. Banner and interstitial ads are skipped once the UnblockAds pref holds "true".
 */
using UnityEngine;
using System.Collections;

public class AppControl : MonoBehaviour {

	public static AppControl inst;

	public GameObject livesTimerDisplayObject;
	public GameObject loadingScreenObject;

	static int replaysThisSession;

	//ads
	string unblockAdsPrefName = "UnblockAds";
	string unblockAdsPrefValue = "true";

	/// <summary>
	/// True only when the secure pref equals "true"; an unset or different value leaves ads on.
	/// </summary>
	bool unblockedAds {
		get {
			return PlayerPrefsSecure.GetString(unblockAdsPrefName) == unblockAdsPrefValue;
		}
	}

	void Awake () {

		if (inst == null) {
			inst = this;
		}
		else {
			Destroy(gameObject);
		}

		// Creates a loading screen only if none exists, since every scene change below calls
		// LoadingScreen.inst.
		if (LoadingScreen.inst == null) {
			Instantiate(loadingScreenObject);
		}

		//do initializations
		FBControl.Initialize();
		CharacterControl.Initialize();

	}

	void Start() {

		// Subscribes only to a menu or game already in the scene; a game loaded later is
		// subscribed in PlayGameCoroutine.
		if (MainMenu.inst != null)
			MainMenu.inst.PlayGameEvent += PlayGame;

		if (GameControl.inst != null) {
			GameControl.inst.ReturnHomeEvent += ReturnHome;
			GameControl.inst.ReplayGameEvent += ReplayGame;
		}

		StartCoroutine (InitializeAds ());

		//purchases
		PurchaseControl.inst.PurchaseSucceededEvent += HandlePurchaseSucceededEvent;
		PurchaseControl.inst.PurchaseCancelledEvent += HandlePurchaseCancelledEvent;

		Flurry.StartSession ("FLURRY_API_KEY_1", "FLURRY_API_KEY_2");

		RequestInterstitialAd ();
	}

	void HandlePurchaseCancelledEvent ()
	{
		FlurryEvent fEvent = new FlurryEvent ("Purchases");
		fEvent.AddParameter ("No Ads", "Cancelled");
		fEvent.LogEvent ();
	}

	void HandlePurchaseSucceededEvent (string purchaseID)
	{
		LoadingScreen.inst.Hide ();

		if (purchaseID == Statics.adRemovePurchase) {
			AdMob.destroyBanner();
		}

		// Checks the first four currency purchase IDs. A match credits the amount at the same
		// index and returns, so currency purchases never reach the analytics event below. Any pack
		// except index 0 also turns ads off.
		for (int i=0; i<4; i++) {
			if (purchaseID == CurrencyControl.currencyPurchaseIds [i]) {

				CurrencyControl.IncrementCurrency (CurrencyControl.purchaseAmounts [i]);

				if(i>0)
					PlayerPrefsSecure.SetString(unblockAdsPrefName,unblockAdsPrefValue);

				return;
			}
		}

		FlurryEvent fEvent = new FlurryEvent ("Made Purchase");
		fEvent.AddParameter ("Purchase ID", purchaseID);
		fEvent.LogEvent ();
	}

	IEnumerator InitializeAds () {

		// Polls once per second until the store reports it is available, then finishes with no
		// further work.
		while (!PurchaseControl.inst.IsStoreAvailable ()) {
			yield return new WaitForSeconds (1f);
		}

		yield return 0;
	}

	void PlayGame () {
		StartCoroutine (PlayGameCoroutine());

		if (!unblockedAds) {
			AdMob.createBanner ( "ADMOB_BANNER_UNIT_ID_1", "ADMOB_BANNER_UNIT_ID_2", AdMobBanner.SmartBanner, AdMobLocation.BottomLeft );
		}
	}

	IEnumerator PlayGameCoroutine () {

		MainMenu.inst.Enable (false);

		LoadingScreen.inst.Display ();
		yield return new WaitForSeconds (0.3f);

		Application.LoadLevelAdditive ("Game");
		// The extra frame lets the newly loaded scene set GameControl.inst before listeners are
		// attached to it.
		yield return 0;

		GameControl.inst.ReturnHomeEvent += ReturnHome;
		GameControl.inst.ReplayGameEvent += ReplayGame;

		LoadingScreen.inst.Hide ();
	}

	void ReplayGame () {
		StartCoroutine (ReplayGameCoroutine());
	}

	IEnumerator ReplayGameCoroutine () {

		replaysThisSession++;

		LoadingScreen.inst.Display ();
		yield return new WaitForSeconds (0.3f);

		// Detaches from the current game before it is destroyed, then attaches to the fresh
		// instance after the reload.
		GameControl.inst.ReturnHomeEvent -= ReturnHome;
		GameControl.inst.ReplayGameEvent -= ReplayGame;

		//just seen two games, display interstitial
		if (replaysThisSession % 3 == 0 && !unblockedAds && AdMob.isInterstitalReady ()) {
			// Shown on every third replay (3, 6, 9…), and only while ads are on and an
			// interstitial is loaded.
			AdMob.displayInterstital ();
		}

		GameControl.inst.DestroyGame ();

		Application.LoadLevelAdditive ("Game");
		yield return 0;

		RequestInterstitialAd ();

		GameControl.inst.ReturnHomeEvent += ReturnHome;
		GameControl.inst.ReplayGameEvent += ReplayGame;

		LoadingScreen.inst.Hide ();
	}

	void ReturnHome () {
		FBControl.RequestUpdatedLeaderboard ();
		StartCoroutine (ReturnHomeCoroutine());
	}

	IEnumerator ReturnHomeCoroutine () {

		AdMob.destroyBanner ();

		LoadingScreen.inst.Display ();
		yield return new WaitForSeconds (0.3f);

		//remove listeners, game is being destroyed
		GameControl.inst.ReturnHomeEvent -= ReturnHome;

		GameControl.inst.DestroyGame ();

		// Re-enables the menu that is still loaded under the game; if no menu is loaded, the Home
		// scene is loaded instead.
		if (MainMenu.inst != null)
			MainMenu.inst.Enable (true);
		else
			Application.LoadLevel ("Home");

		LoadingScreen.inst.Hide ();
	}

	void RequestInterstitialAd () {
		if (!unblockedAds)
			AdMob.requestInterstital ("ADMOB_INTERSTITIAL_UNIT_ID_1", "ADMOB_INTERSTITIAL_UNIT_ID_2");
	}

	public void AttemptPurchase (string purchaseId) {
		StartCoroutine (DelayAttemptPurchase (purchaseId));
	}

	/// <summary>
	/// Shows the loading screen around the store call. It is hidden 0.1 s later whatever the
	/// purchase result, and HandlePurchaseSucceededEvent hides it again on success.
	/// </summary>
	IEnumerator DelayAttemptPurchase (string purchaseId) {
		LoadingScreen.inst.Display ();
		yield return new WaitForSeconds (0.3f);
		PurchaseControl.inst.PurchaseProduct (purchaseId);
		yield return new WaitForSeconds (0.1f);
		LoadingScreen.inst.Hide ();
	}

}
