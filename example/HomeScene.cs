/*
 * Builds the home menu's object tree in code: Build makes the app-wide controllers, a music object
 * and a MainMenu root holding an orthographic camera with a ButtonUIManager, the fixed buttons and
 * a horizontal Scroller whose four pages sit under its anchor. The arrows and page dots are wired
 * to that same scroller, then one helper per page adds that page's menu component and its
 * children. Every clickable object goes through Button, which moves it onto the layer the camera's
 * manager masks for and gives it the shared up and down materials. Build must run before any
 * helper, since it sets uiLayer, up and down, and each call makes a whole new tree.
 */
using UnityEngine;

// The Home scene as Unity would load it: the home menu with its paged scroller (characters, shop, leaderboard,
// share), the app's controls and the music, with placeholder art. Page content sits under the scroller's anchor.
public static class HomeScene
{
	/// <summary>
	/// Gap between page nodes: page i sits at x = i * 10 under the anchor, so Share (i = 3) is at x
	/// = 30.
	/// </summary>
	const float pageWidth = 10f;

	/// <summary>
	/// Set at the top of Build and read by Button and Art; before Build runs they are layer 0 and
	/// null materials.
	/// </summary>
	static int uiLayer;
	static Material up, down;

	public static void Build()
	{
		// Both the buttons' layer and the camera's mask come from this value; for layer 5 the mask
		// is 1 << 5 = 32.
		uiLayer = LayerMask.NameToLayer( "UI" );
		up = new Material();
		down = new Material();

		GameObject app = new GameObject( "App" );
		app.AddComponent<AppControl>().loadingScreenObject = LoadingScreenPrefab();
		app.AddComponent<PurchaseControl>().androidSKUs = new string[] { "bread_purchase.01", "bread_purchase.02", "bread_purchase.03", "bread_purchase.04", Statics.adRemovePurchase };
		app.AddComponent<TouchDistance>();
		app.AddComponent<TouchAcceleration>();

		GameObject music = new GameObject( "GameMusic" );
		music.AddComponent<GameMusic>();
		Sound( music, "Music", 120f, AudioComponentControl.AudioType.music ).playOnAwake = true;

		MainMenu menu = new GameObject( "MainMenu" ).AddComponent<MainMenu>();
		Transform root = menu.transform;

		GameObject cameraObject = Child( "HomeCamera", root, 0f, 0f );
		// At z = -10 the camera sits in front of the z = 0 plane where Child puts everything;
		// orthographic size 5 shows y from -5 to 5, so Play at -4.2 and Audio and Best at 4.3 fall
		// inside.
		cameraObject.transform.localPosition = new Vector3( 0f, 0f, -10f );
		Camera camera = cameraObject.AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 5f;
		ButtonUIManager buttons = cameraObject.AddComponent<ButtonUIManager>();
		buttons.cameras = new Camera[] { camera };
		// Only the UI layer is in the mask; Art and Text leave their objects on the default layer,
		// so only objects passed through Button are on it.
		buttons.cullingMask = 1 << uiLayer;

		// Parented to the root, outside the Pages anchor that holds the page content.
		Button( Child( "Play", root, 0f, -4.2f ), menu, "PlayPressed" );
		Button( Child( "Audio", root, 2.6f, 4.3f ), menu, "AudioPressed" );
		HighscoreText best = Child( "Best", root, 0f, 4.3f ).AddComponent<HighscoreText>();
		best.text = best.gameObject.AddComponent<TextMesh>();

		Scroller scroller = Child( "Scroller", root, 0f, 0f ).AddComponent<Scroller>();
		scroller.runAtStart = true;
		scroller.alwaysCenterNearestNode = true;
		scroller.scrollDirection = ScrollDirection.horizontal;
		scroller.pixelToWorldUnitRatio = 96;	//640 pixels see 6.7 units: the pages follow the finger
		scroller.anchor = Child( "Pages", scroller.transform, 0f, 0f ).transform;
		scroller.onSlideAudioClip = new AudioClip( "Slide", 0.3f );
		// The slide clip goes both to the Scroller's own field and to an sfx AudioSource on the
		// same object.
		Sound( scroller.gameObject, "Slide", 0.3f, AudioComponentControl.AudioType.sfx );
		menu.scroller = scroller;

		string[] pageNames = { "Characters", "Shop", "Leaderboard", "Share" };
		Transform[] pages = new Transform[ pageNames.Length ];
		// Order matters: pages[0..3] are handed by index to the page builders below, so reordering
		// pageNames pairs pages with the wrong builders.
		for( int i = 0; i < pages.Length; i++ )
			pages[ i ] = Child( pageNames[ i ], scroller.anchor, i * pageWidth, 0f ).transform;
		scroller.nodes = pages;

		ArrowControl arrows = scroller.gameObject.AddComponent<ArrowControl>();
		arrows.scroller = scroller;
		// Button returns the object it set up, so the arrow objects are the buttons themselves; x
		// = ±2.8 puts them left and right of the page centre.
		arrows.leftArrowObject = Button( Child( "ArrowLeft", root, -2.8f, 0f ), arrows, "LeftArrowPressed" );
		arrows.rightArrowObject = Button( Child( "ArrowRight", root, 2.8f, 0f ), arrows, "RightArrowPressed" );

		PageDotsHandler dots = scroller.gameObject.AddComponent<PageDotsHandler>();
		dots.scroller = scroller;
		dots.pageDots = new PageDot[ pages.Length ];
		for( int i = 0; i < pages.Length; i++ )
		{
			// Dots sit at x = -0.6 + 0.4 * i, giving -0.6, -0.2, 0.2 and 0.6 for four pages,
			// centred at y = -3.3.
			PageDot dot = Art( "Dot_" + ( i + 1 ), root, -0.6f + 0.4f * i, -3.3f ).AddComponent<PageDot>();
			dot.dotOff = dot.renderer;
			// The off dot is the dot's own renderer and the on dot a child renderer at the same
			// spot.
			dot.dotOn = Art( "On", dot.transform, 0f, 0f ).renderer;
			dots.pageDots[ i ] = dot;
		}

		CharactersPage( pages[ 0 ], menu );
		ShopPage( pages[ 1 ], scroller );
		LeaderboardPage( pages[ 2 ], scroller );
		SharePage( pages[ 3 ], scroller );
	}

	// kept across scenes: AppControl makes the scene's copy
	static GameObject LoadingScreenPrefab()
	{
		GameObject prefab = Host.Prefab( "LoadingScreen" );
		prefab.AddComponent<MeshRenderer>().enabled = false;
		prefab.AddComponent<LoadingScreen>();
		return prefab;
	}

	static void CharactersPage( Transform page, MainMenu menu )
	{
		// Every character's art becomes a child of Preview at the same position.
		Transform preview = Child( "Preview", page, 0f, 2.4f ).AddComponent<CharacterObjectSwitch>().transform;

		foreach( CharacterControl.Character character in System.Enum.GetValues( typeof( CharacterControl.Character ) ) )
		{
			int i = (int)character;
			Art( character.ToString(), preview, 0f, 0f );

			// Buttons fill a grid four wide: column i % 4 gives x = -1.65, -0.55, 0.55 or 1.65,
			// and row i / 4 steps y down by 1.1 from 1.1, so value 5 lands at (-0.55, 0).
			// Positions follow the enum's numeric values, not its declaration order.
			GameObject button = Child( "Character_" + character, page, -1.65f + 1.1f * ( i % 4 ), 1.1f - 1.1f * ( i / 4 ) );
			ButtonIDRouter router = button.AddComponent<ButtonIDRouter>();
			router.id = i;
			router.menuMessageRecipient = menu;
			// The button calls the router, which carries the id and the menu it passes it to.
			Button( button, router, "PassIDToMenu" );
		}
	}

	static void ShopPage( Transform page, Scroller scroller )
	{
		CurrencyMenu shop = page.gameObject.AddComponent<CurrencyMenu>();
		shop.scroller = scroller;
		shop.currencyPurchaseIcons = new CurrencyPurchaseIcon[ 4 ];
		for( int i = 0; i < 4; i++ )
		{
			// Buy rows step down 1.2 units: y = 1.8, 0.6, -0.6, -1.8.
			GameObject buy = Child( "Buy_" + ( i + 1 ), page, 0f, 1.8f - 1.2f * i );
			CurrencyPurchaseIcon icon = buy.AddComponent<CurrencyPurchaseIcon>();
			icon.buttonId = i;
			icon.currencyAmountText = Text( "Amount", buy.transform, 0f, 0f, "" );
			shop.currencyPurchaseIcons[ i ] = icon;
			Button( buy, icon, "ButtonPressed" );
		}
	}

	static void LeaderboardPage( Transform page, Scroller scroller )
	{
		ScoreMenu scores = page.gameObject.AddComponent<ScoreMenu>();
		scores.mainScroller = scroller;
		// shown picks which art starts visible: 1 leaves On showing on the Facebook tab, 0 leaves
		// Off showing on the social tab.
		scores.facebookSelectToggle = Tab( "TabFacebook", page, -0.6f, scores, "ShowFacebookLeaderboard", 1 );
		scores.socialScoreSelectToggle = Tab( "TabSocial", page, 0.6f, scores, "ShowPlatformSocialScoreLeaderboard", 0 );

		scores.facebookMenu = Child( "FacebookBoard", page, 0f, 0f );
		// NotConnected and Connected share the board's centre.
		scores.preConnectedMenuObject = Child( "NotConnected", scores.facebookMenu.transform, 0f, 0f );
		Button( Child( "FacebookConnect", scores.preConnectedMenuObject.transform, 0f, 0f ), scores, "FBConnectPressed" );
		scores.connectedMenuObject = Child( "Connected", scores.facebookMenu.transform, 0f, 0f );
		scores.highscoreEntries = new HighscoreEntry[ 10 ];
		for( int i = 0; i < scores.highscoreEntries.Length; i++ )
		{
			// Ten rows from y = 2.0 down in 0.45 steps to -2.05.
			HighscoreEntry row = Child( "Row_" + ( i + 1 ), scores.connectedMenuObject.transform, 0f, 2f - 0.45f * i ).AddComponent<HighscoreEntry>();
			row.rankText = Text( "Rank", row.transform, -1.8f, 0f, "" );
			row.nameText = Text( "Name", row.transform, -0.6f, 0f, "" );
			row.scoreText = Text( "Score", row.transform, 1.8f, 0f, "" );
			scores.highscoreEntries[ i ] = row;
		}

		scores.socialScoreMenu = Child( "SocialBoard", page, 0f, 0f );
		// The social board starts inactive, matching the Facebook tab starting On.
		scores.socialScoreMenu.SetActive( false );
		SocialScoreLeaderboard social = scores.socialScoreMenu.AddComponent<SocialScoreLeaderboard>();
		social.comingSoonText = Text( "ComingSoon", social.transform, 0f, 0f, "COMING SOON" ).gameObject;
		social.connectButton = Art( "SocialConnect", social.transform, 0f, -1.2f );
	}

	static void SharePage( Transform page, Scroller scroller )
	{
		ShareMenu share = page.gameObject.AddComponent<ShareMenu>();
		share.scroller = scroller;
		share.scoreText = Text( "ShareScore", page, 0f, 2.4f, "" );
		Button( Child( "ShareFacebook", page, 0f, 1.2f ), share, "FacebookPressed" );
		Button( Child( "Email", page, 0f, 0f ), share, "EmailPressed" );

		GameObject otherGames = Child( "OtherGames", page, 0f, -1.2f );
		GameLink link = otherGames.AddComponent<GameLink>();
		link.gameName = "Pelrara games";
		link.urlAndroid = "https://play.google.com/store/apps/developer?id=Pelrara";
		Button( otherGames, link, "ButtonPressed" );
	}

	// a tab button whose Off/On art its ToggleGameObjects switches
	static ToggleGameObjects Tab( string name, Transform page, float x, ScoreMenu scores, string method, int shown )
	{
		GameObject tab = Button( Child( name, page, x, 3f ), scores, method );
		ToggleGameObjects toggle = tab.AddComponent<ToggleGameObjects>();
		toggle.objects = new GameObject[] { Art( "Off", tab.transform, 0f, 0f ), Art( "On", tab.transform, 0f, 0f ) };
		// Index 0 is Off and 1 is On, so shown = 1 hides Off and shown = 0 hides On; shown must be
		// 0 or 1, as other values index outside the two-element array.
		toggle.objects[ 1 - shown ].SetActive( false );
		return toggle;
	}

	internal static GameObject Child( string name, Transform parent, float x, float y )
	{
		GameObject child = new GameObject( name );
		// Parent first, then local position: setting the parent keeps the world position, so this
		// order makes (x, y, 0) relative to the parent.
		child.transform.parent = parent;
		child.transform.localPosition = new Vector3( x, y, 0f );
		return child;
	}

	static GameObject Art( string name, Transform parent, float x, float y )
	{
		GameObject art = Child( name, parent, x, y );
		// Art gets the shared up material but no collider and no layer change, so it is never a
		// button.
		art.AddComponent<MeshRenderer>().material = up;
		return art;
	}

	static TextMesh Text( string name, Transform parent, float x, float y, string text )
	{
		TextMesh textMesh = Child( name, parent, x, y ).AddComponent<TextMesh>();
		textMesh.text = text;
		return textMesh;
	}

	// a one-unit button on the UI layer that calls method on target when released
	static GameObject Button( GameObject button, MonoBehaviour target, string method )
	{
		// The UI layer is the one the camera's ButtonUIManager masks for.
		button.layer = uiLayer;
		button.AddComponent<MeshRenderer>().material = up;
		button.AddComponent<BoxCollider>().size = Vector3.one;
		ButtonUI buttonUI = button.AddComponent<ButtonUI>();
		buttonUI.buttonPressType = ButtonPressType.onRelease;
		buttonUI.scriptWithMethodToInvoke = target;
		// The method is given only by name, so the string must match a method on target.
		buttonUI.methodToInvoke = method;
		// Index 0 is up and 1 is down; the same two Material objects are shared by every button.
		buttonUI.materialStates = new Material[] { up, down };
		return button;
	}

	static AudioSource Sound( GameObject owner, string clip, float length, AudioComponentControl.AudioType type )
	{
		AudioSource source = owner.AddComponent<AudioSource>();
		source.clip = new AudioClip( clip, length );
		// Each Sound also adds an AudioComponentControl that tags the source as music or sfx.
		owner.AddComponent<AudioComponentControl>().audioType = type;
		return source;
	}
}
