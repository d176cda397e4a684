/*
 * Drives whole-game behaviour through ExampleHost: each test starts the game, presses named
 * buttons, sends finger downs and ups, waits, and then inspects scene objects or console output.
 * Printed swaps Console.Out for a StringWriter around an action and restores it even if the action
 * throws, which is how the tests check the lines printed for billing, analytics, ads and sharing.
 * Find takes the first object of a type, Play goes from the menu into a mode, and HitBy starts a
 * fresh game and moves an obstacle so that its first pillar sits on the bird.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;
using H = ExampleHost;
using C = CharacterControl.Character;

// 002_Facebook's jobs that need no new class, through the example host (or minimal objects where no scene has them).
public class GameJobTests
{
	/// <summary>
	/// Throws if no object of the type exists, since index 0 of an empty array is out of range.
	/// </summary>
	static T Find<T>() where T : UnityEngine.Object { return (T)UnityEngine.Object.FindObjectsOfType(typeof(T))[0]; }

	static string[] Printed(Action run)
	{
		StringWriter w = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(w);
		try { run(); } finally { Console.SetOut(console); }
		// Each printed line becomes one array element, which is the unit that Assert.Contains and
		// the line filters compare against.
		return w.ToString().Split('\n');
	}

	static void Page(string arrow, int pages)
	{
		// One second per press lets each page change finish before the next press.
		while (pages-- > 0) { H.Press(arrow); H.Wait(1f); }
	}

	static void Play(string mode)
	{
		H.Press("Play");
		H.Wait(1f);
		H.Press(mode);
	}

	static Transform Bird { get { return BirdControl.inst.transform; } }

	/// <summary>
	/// A tap on finger 0 at (320, 480): down, then up with no wait between.
	/// </summary>
	static void Flap() { H.Down(0, 320f, 480f); H.Up(0); }

	static GameObject HitBy(string hazard)
	{
		H.Start();
		Play("Tap");
		// Picks the first obstacle whose first pillar carries the hazard tag; moving the whole
		// obstacle by the pillar-to-bird offset puts that pillar exactly on the bird.
		Transform o = Array.Find(GameControl.inst.obstacles, x => x.physicalPillars[0].tag == hazard).transform;
		o.position += Bird.position - o.GetComponent<IndividualObstacle>().physicalPillars[0].transform.position;
		// A short wait is enough for the hit to register.
		H.Wait(0.02f);
		return Bird.gameObject;
	}

	[Fact]
	public void StartInitsFacebookCharactersStoreAnalyticsAndAnInterstitialBehindAHiddenLoadingScreen()
	{
		FacebookManager.ResetForTests();
		// The screen width does not fit in an int; the test expects the host to print the line
		// back as bad input and carry on with start-up.
		Console.SetIn(new StringReader("screen 99999999999 960\n"));
		string[] lines = Printed(Program.Main);
		Assert.True(FacebookManager.Instance.InitCalled && PurchaseControl.inst.IsStoreAvailable());
		Assert.True(CharacterControl.IsCharacterUnlocked(C.Bird) && !CharacterControl.IsCharacterUnlocked(C.Chicken));
		// Once start-up has run, the loading screen's renderer must be off.
		Assert.False(LoadingScreen.inst.renderer.enabled);
		foreach (string line in new[] { "bad input: screen 99999999999 960", "Billing is supported", "Flurry: session started (FLURRY_API_KEY_1)", "AdMob: interstitial requested (ADMOB_INTERSTITIAL_UNIT_ID_1)" })
			Assert.Contains(line, lines);
	}

	[Fact]
	public void PaidPacksAddCurrencyAndOnlyPacks2To4TakeTheBannerOffPlay()
	{
		GoogleIAB.PayForTests(true);
		try
		{
			// Each pack is bought after a fresh start, so the total must equal that pack's entry
			// in purchaseAmounts.
			foreach (int pack in new[] { 1, 2 })
			{
				// earlier stores still listen to the static billing events: only this start's store may answer
				foreach (FieldInfo f in typeof(GoogleIABManager).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
					f.SetValue(null, null);
				H.Start();
				Page("ArrowRight", 1);
				H.Press("Buy_" + pack);
				H.Wait(0.5f);
				Assert.Equal(CurrencyControl.purchaseAmounts[pack - 1], CurrencyControl.totalCurrencyCollected);
				// Pressing Play after buying pack 1 still prints a banner line; after pack 2 it
				// prints none.
				Assert.Equal(pack == 1, Array.Exists(Printed(() => H.Press("Play")), l => l.StartsWith("AdMob: banner")));
			}
		}
		finally { GoogleIAB.PayForTests(false); }
	}

	[Fact]
	public void FlightTiltsUpThenDownAndFlapsOnlyBelowTheCapWhichIsHigherOnIPhone5()
	{
		foreach (int height in new[] { 960, 1136 })
		{
			H.Start();
			// The screen size is set before entering the game; 1136 tall is the case with the
			// higher flap cap.
			H.Screen(640, height);
			Play("Tap");
			BirdControl b = BirdControl.inst;
			H.Wait(0.1f);
			// 0.1 s after the game starts the sprite is at the upward limit; 0.8 s later it has
			// turned to the downward limit.
			Assert.True(b.birdSpriteTransform.rotation == b.jumpMaxRotation);
			H.Wait(0.8f);
			Assert.True(b.birdSpriteTransform.rotation == b.fallMaxRotation);
			// At y = 440 a flap is refused on the 960-high screen but lifts the bird on the
			// 1136-high one.
			Bird.position = new Vector3(Bird.position.x, 440f, 0f);
			Flap();
			H.Wait(0.1f);
			Assert.Equal(height == 1136, Bird.position.y > 440f);
		}
	}

	[Fact]
	public void IPhone5PortraitZoomsTheGameCameraOutAndLandscapeBackIn()
	{
		H.Start();
		H.Screen(640, 1136);
		Play("Tap");
		Camera cam = Find<CameraZoomOnIPhone5>().camera;
		// A 640 by 1136 portrait screen gives an orthographic size of 568, half the height, and
		// turning to landscape sets it back to 480.
		Assert.Equal(568f, cam.orthographicSize);
		H.Screen(1136, 640);
		Assert.Equal(ScreenOrientation.LandscapeLeft, AspectRatioEvents.currentScreenOrientation);
		Assert.Equal(480f, cam.orthographicSize);
		H.Screen(640, 1136);
		Assert.Equal(568f, cam.orthographicSize);
		// Landscape and then a 640 by 960 portrait: the shorter portrait screen must not zoom out,
		// so the size stays 480.
		H.Screen(1136, 640);
		H.Screen(640, 960);
		Assert.Equal(ScreenOrientation.Portrait, AspectRatioEvents.currentScreenOrientation);
		Assert.Equal(480f, cam.orthographicSize);
	}

	[Fact]
	public void SawSoundPlaysOncePerAnimatorLoopPastItsPoint()
	{
		H.Start();
		Play("Tap");
		AudioSource saw = Find<ObstacleAudioControlAnimator>().audio;
		string heard = "";
		foreach (float wait in new[] { 0.3f, 0.2f, 0.4f, 0.4f })	// 0.3, 0.5, 0.9, 1.3 s of a 0.8 s loop, played past 0.5
		{
			H.Wait(wait);
			heard += saw.isPlaying ? "1" : "0";
		}
		Assert.Equal("0101", heard);
	}

	[Fact]
	public void GafPartBuildsItsQuadAndTakesEachStatesPlaceAndMatrix()
	{
		Host.Reset();
		GAFTransform part = null;
		Host.Build(() =>
		{
			// At ten frames per second, frame 2 starts after 0.1 s, and 32 pixels per unit sets
			// every scale below.
			GAFMovieClip clip = new GameObject("Spark").AddComponent<GAFMovieClip>();
			clip.fps = 10f;
			clip.framesCount = 2;
			clip.settings.pixelsPerUnit = 32f;
			clip.elements = new[] { new GAFElement { PivotX = 16, PivotY = 8, Width = 64, Height = 32, X = 64 } };
			clip.states = new[] { new GAFState { Tx = 64, Ty = 32, ZOrder = 16 }, new GAFState { Tx = 96, Ty = 32, ZOrder = 16, A = 0, B = 1, C = -1, D = 0 } };
			part = new GameObject("spark_1").AddComponent<GAFTransform>();
			part.transform.parent = clip.transform;
		});
		Host.Frame(0.05f);
		Mesh mesh = part.GetComponent<MeshFilter>().mesh;
		// The two triangles share corners 0 and 2, in this winding order.
		Assert.Equal(new[] { 2, 0, 1, 3, 0, 2 }, mesh.triangles);
		// Quad corners: x runs from -16/32 = -0.5 to (64 - 16)/32 = 1.5 and y from (8 - 32)/32 =
		// -0.75 to 8/32 = 0.25.
		Assert.Equal(new[] { new Vector3(-0.5f, -0.75f, 0f), new Vector3(-0.5f, 0.25f, 0f), new Vector3(1.5f, 0.25f, 0f), new Vector3(1.5f, -0.75f, 0f) }, mesh.vertices);
		Assert.Equal(new[] { new Vector2(0.25f, 0.875f), new Vector2(0.5f, 1f) }, new[] { mesh.uv[0], mesh.uv[2] });
		// The place comes from the state: Tx 64/32 = 2, Ty 32/32 = 1 flipped to -1, and ZOrder
		// 16/32 = 0.5 as z = -0.5.
		Assert.Equal(new Vector3(2f, -1f, -0.5f), part.transform.localPosition);

		Host.Frame(0.1f);	// frame 2: moved and turned a quarter
		// Tx 96/32 = 3, and the quarter turn from A = 0, B = 1, C = -1, D = 0 takes corner 2 from
		// (1.5, 0.25) to (0.25, -1.5).
		Assert.Equal(new Vector3(3f, -1f, -0.5f), part.transform.localPosition);
		Assert.Equal(new Vector3(0.25f, -1.5f, 0f), mesh.vertices[2]);
	}

	[Fact]
	public void DeathEffectsZapFrameByFrameBurnOutAndShowOneRandomSplat()
	{
		BirdAnimationControl a = HitBy("ElectricObstacle").GetComponent<BirdAnimationControl>();
		SpriteAnimationGameObjects zap = a.deathElectrocuted.GetComponent<SpriteAnimationGameObjects>();
		// Reports which of the two zap frames are active, as a string.
		Func<string> frames = () => (zap.spriteFrames[0].activeSelf ? "0" : "") + (zap.spriteFrames[1].activeSelf ? "1" : "");
		Assert.True(zap.audio.isPlaying && zap.audio.clip.name == "Buzz");
		string seen = frames();
		H.Wait(0.12f);
		seen += frames();
		H.Wait(0.1f);
		// Frames 0, then 1, then back to 0 across 0.12 s and 0.1 s, so the zap loops.
		Assert.Equal("010", seen + frames());

		GameObject fire = HitBy("FireObstacle").GetComponent<BirdAnimationControl>().deathFire;
		Assert.True(fire.activeSelf);
		// The fire effect switches itself off after about a second.
		H.Wait(1.05f);
		Assert.False(fire.activeSelf);

		Transform splat = HitBy("BasicObstacle").GetComponent<BirdAnimationControl>().deathDefault.transform;
		int shown = 0;
		// Exactly one child of the splat must be active.
		foreach (Transform child in splat)
			shown += child.gameObject.activeSelf ? 1 : 0;
		Assert.Equal(1, shown);
	}

	[Fact]
	public void MusicIsKeptPlayingAndNotDoubledWhenHomeLoadsAgain()
	{
		H.Start();
		GameMusic music = GameMusic.instance;
		Application.LoadLevel("Home");
		// One frame lets the scene load complete.
		Host.Frame(H.frameLength);
		// The instance from the first start survives the reload, and no second one is left, so a
		// single source keeps playing.
		Assert.Same(music, Find<GameMusic>());
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(GameMusic)));
		Assert.True(music.audio.isPlaying);
	}

	[Fact]
	public void ChosenCharacterSwitchesThePreviewAndSetsTheHatOffsetInGame()
	{
		H.Start();
		// Enough currency for the purchase before the character is chosen.
		CurrencyControl.IncrementCurrency(2400);
		H.Press("Character_Dragon");
		foreach (Transform c in Find<CharacterObjectSwitch>().transform)
			Assert.Equal(c.name == "Dragon", c.gameObject.activeSelf);
		Play("Tap");
		// In game, the hat parent takes the chosen character's offset.
		Assert.Equal(new Vector3(-3f, 13.1f, 0f), BirdControl.inst.birdHatControl.hatManager.hatsParent.transform.localPosition);
	}

	[Fact]
	public void SpriteTranslatorGivesTheChosenCharactersFrameForABirdKey()
	{
		Host.Reset();
		Sprite[] sprites = Array.ConvertAll(new[] { "Bird_0", "Bird_1", "Chicken_0", "Chicken_1" }, n => new Sprite { name = "Spritemap-" + n });
		SpriteTranslator t = null;
		Host.Build(() =>
		{
			t = new GameObject("Sprites").AddComponent<SpriteTranslator>();
			// allSprites is not public, so reflection sets it to the four named sprites.
			typeof(SpriteTranslator).GetField("allSprites", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(t, sprites);
		});
		// The key differs from the sprite names in the case of its prefix and still finds the Bird
		// frame; after the switch to Chicken, the same Bird key gives the Chicken frame with the
		// same number.
		Assert.Same(sprites[1], t.GetSprite("spritemap-Bird_1"));
		CharacterControl.ChangeCharacter(C.Chicken);
		Assert.Same(sprites[3], t.GetSprite("spritemap-Bird_1"));
	}

	[Fact]
	public void ShareInvitesLoggingInOnlyFirstAndOtherGamesOpensTheLink()
	{
		FacebookManager.ResetForTests();
		H.Start();
		Page("ArrowRight", 3);
		string[] lines = Printed(() => { H.Press("ShareFacebook"); H.Press("ShareFacebook"); H.Press("OtherGames"); });
		// Two share presses log in once but send two invitations; the other-games press opens a
		// web view and logs an analytics event.
		Assert.Single(lines, l => l.StartsWith("Facebook: logged in"));
		Assert.Equal(2, Array.FindAll(lines, l => l == "Facebook invitation: Flappy Death Run: This is a great little game! Loving the Huge BirdZilla and CatZilla!").Length);
		Assert.Contains("Web view: https://play.google.com/store/apps/developer?id=Pelrara", lines);
		Assert.Contains("Flurry event: Other Games {Pressed Other Game: Pelrara games}", lines);
	}

	[Fact]
	public void ArrowsAndPageDotsFollowThePageArrowedOrDragged()
	{
		H.Start();
		ArrowControl arrows = MainMenu.inst.scroller.GetComponent<ArrowControl>();
		PageDot[] dots = MainMenu.inst.scroller.GetComponent<PageDotsHandler>().pageDots;
		// Shows '<' or '>' for a visible arrow and '|' for a hidden one; each dot shows 'o' for
		// on, '.' for off, or '?' when both or neither renderer is enabled.
		Func<string> shown = () => (arrows.leftArrowObject.activeSelf ? "<" : "|") + string.Concat(Array.ConvertAll(dots, d => d.dotOn.enabled == d.dotOff.enabled ? "?" : d.dotOn.enabled ? "o" : ".")) + (arrows.rightArrowObject.activeSelf ? ">" : "|");
		string seen = shown();
		Page("ArrowRight", 3);
		seen += shown();
		// Finger 0 moves right in 50-pixel steps from 50 to 600, a drag that takes the pager back
		// one page.
		for (int x = 50; x <= 600; x += 50)
			H.Down(0, x, 480f);
		H.Wait(0.5f);
		H.Up(0);
		H.Wait(1f);
		seen += shown();
		Page("ArrowLeft", 1);
		// Starts on page 1, three arrow presses reach page 4, the drag goes back to page 3, and
		// one left arrow reaches page 2.
		Assert.Equal("|o...>" + "<...o|" + "<..o.>" + "<.o..>", seen + shown());
	}

	[Fact]
	public void BestScoreTextsShowTheNewBestBackHome()
	{
		H.Start();
		Func<string> texts = () => Find<HighscoreText>().text.text + " " + Find<ShareMenu>().scoreText.text;
		Assert.Equal("0 0", texts());
		Play("Tap");
		Transform o = GameControl.inst.obstacles[0].transform;
		// Moving the first obstacle onto the bird scores 1, and after Home both the best-score
		// text and the share menu's score show it.
		o.position += Bird.position - o.position;
		H.Wait(2f);
		H.Press("Home");
		H.Wait(1f);
		Assert.Equal("1 1", texts());
	}
}
