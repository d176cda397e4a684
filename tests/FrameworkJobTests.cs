using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using H = ExampleHost;

// 001_part's framework jobs that need no new class, run through the engine stand-in.
public class FrameworkJobTests
{
	/// <summary>
	/// This is the receiver for the button test: the button is named "B" and its method name is
	/// left blank, so each press calls BPressed, and taps counts those calls.
	/// </summary>
	class Target : MonoBehaviour
	{
		public int taps;
		void BPressed() { taps++; }
	}

	static T Add<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();
	/// <summary>
	/// This runs n frames of dt seconds each; because of the post-decrement test, an n of zero or
	/// less runs no frame.
	/// </summary>
	static void Frames(int n, float dt = H.frameLength) { while (n-- > 0) Host.Frame(dt); }
	/// <summary>
	/// The scroller moves its anchor rather than itself, so every scroll position in these tests is
	/// read as the anchor's local x.
	/// </summary>
	static float X(Scroller s) => s.anchor.localPosition.x;
	/// <summary>
	/// The value is rounded to three places so that float tails do not break exact comparisons such
	/// as 0.75.
	/// </summary>
	static float Alpha(Component c) => (float)Math.Round(c.renderer.material.color.a, 3);

	// finger 0 down at (x, y), moved (dx, dy) a frame n times, resting `rest` frames, then lifted if `up`
	static void Drag(float x, float y, float dx, int n, int rest = 0, bool up = true, float dy = 0)
	{
		// The loop runs n + 1 times: the first call presses at (x, y), and the finger ends at x +
		// dx·n, for example 500 − 10·60 = −100 in the home drag.
		for (int i = 0; i <= n; i++) H.Down(0, x + dx * i, y + dy * i);
		// Rest frames keep the finger still before any lift; the slow drags below rest and are not
		// flung, while the quick ones lift at once and fling.
		Frames(rest);
		if (up) H.Up(0);
	}

	static MaterialColorTransitionGroup Fader(GameObject go, float time)
	{
		// The renderer is added before the transition so the transition has one to colour; white
		// to clear means the alpha runs from 1 to 0 over `time`.
		go.AddComponent<MeshRenderer>();
		var mct = go.AddComponent<MaterialColorTransition>();
		mct.colors = new[] { Color.white, Color.clear };
		mct.transitionTime = time;
		var group = go.AddComponent<MaterialColorTransitionGroup>();
		group.mcts = new[] { mct };
		return group;
	}

	// with touch input; nodes `spacing` apart along x (and down y)
	static Scroller Scroller(float spacing, int nodes)
	{
		// The input components sit on their own object. Node i is placed at (i·spacing,
		// −i·spacing) under the anchor, so with spacing 4 and 10 nodes the last node is at x 36,
		// which matches the −36 limit asserted in the fling test.
		Add<TouchDistance>("Input").gameObject.AddComponent<TouchAcceleration>();
		Scroller s = Add<Scroller>("S");
		s.runAtStart = true;
		s.anchor = new GameObject("A").transform;
		s.anchor.parent = s.transform;
		s.nodes = new Transform[nodes];
		for (int i = 0; i < nodes; i++)
		{
			(s.nodes[i] = new GameObject("N" + i).transform).parent = s.anchor;
			s.nodes[i].localPosition = new Vector3(i * spacing, -i * spacing, 0);
		}
		return s;
	}

	static SpriteText Text(string text, Transform parent)
	{
		SpriteText t = Add<SpriteText>("Text");
		t.text = text;
		t.transform.parent = parent;
		return t;
	}

	[Fact]
	public void ButtonPressTypesCallSwapMaterialsAndPlayTheirClips()
	{
		// taps and material after: down, 0.6 s held then up (clip playing), a second tap
		string[] table = { "0D 1U Action 2U", "1U 1U Press 2U", "1D 1U Press 2U", "1D 4U Press 5U", "1D 1D Press 2U", "1D 1D Press 1D" };
		for (ButtonPressType type = 0; type <= ButtonPressType.tab; type++)
		{
			Host.Reset();
			Target target = null;
			ButtonUI b = null;
			Host.Build(() =>
			{
				Camera cam = Add<Camera>("Cam");
				cam.transform.position = new Vector3(0, 0, -10);
				var manager = cam.gameObject.AddComponent<ButtonUIManager>();
				manager.cameras = new[] { cam };
				manager.cullingMask = -1;
				b = Add<BoxCollider>("B").gameObject.AddComponent<ButtonUI>();
				b.gameObject.AddComponent<MeshRenderer>();
				b.gameObject.AddComponent<AudioSource>();
				b.materialStates = new[] { new Material(), new Material() };
				b.scriptWithMethodToInvoke = target = Add<Target>("T");
				b.methodToInvoke = "";	// left blank: the button's name + "Pressed"
				b.buttonPressType = type;
				b.repeatFrequency = 0.1f;
				b.pressAudioClip = new AudioClip("Press", 1);
				b.actionAudioClip = new AudioClip("Action", 1);
			});
			// "D" means the renderer shows the second material state, which is the pressed look.
			Func<string> state = () => target.taps + (b.renderer.sharedMaterial == b.materialStates[1] ? "D " : "U ");
			H.Down(0, 320, 480);
			string seen = state();
			H.Wait(0.6f);
			H.Up(0);
			seen += state() + (b.audio.isPlaying ? b.audio.clip.name : "-") + " ";
			H.Press("B");
			Assert.Equal(type + " " + table[(int)type], type + " " + seen + state().Trim());
		}
	}

	[Fact]
	public void HomePagesFollowADragSnapToTheNearestFlingOnAndSpringBackPastTheLast()
	{
		H.Start();
		Scroller s = MainMenu.inst.scroller;
		var pages = new List<int>();
		s.ScrollerCloserToNewNodeEvent += pages.Add;
		// A drag of 600 px with a rest moved the anchor 6.25 units, that is, 96 px per unit before
		// the release.
		Drag(500, 220, -10, 60, 15, false);
		Assert.Equal(-6.25f, X(s), 3);
		H.Up(0);
		H.Wait(1);
		// The home scroller's pages are 10 units apart, and −30 is 100 %, so snapping to −10 reads
		// back as 1/3.
		Assert.Equal((-10f, 1 / 3f), (X(s), s.GetScrollerPercentage()));
		// Five quick 20 px steps with no rest fling to the next page, −20, and start the
		// scroller's audio.
		Drag(500, 220, -20, 5);
		Assert.True(s.audio.isPlaying);
		H.Wait(1);
		Assert.Equal(-20f, X(s), 3);
		s.LerpToNode(3);
		H.Wait(1);
		Drag(300, 220, -10, 30, 15, false);
		// Dragging 300 px past the last page goes 3.125 units beyond −30, again 96 px per unit,
		// before the release springs back to −30.
		Assert.Equal(-33.125f, X(s), 3);
		H.Up(0);
		H.Wait(1);
		Assert.Equal((-30f, 1f), (X(s), s.GetScrollerPercentage()));
		Assert.Equal(new[] { 1, 2, 3 }, pages);
		s.SnapToNode(2);
		Assert.Equal(-20f, X(s));
		// Once node 2 is current, index 2 passes as a button touch and index 1 does not.
		Assert.True(s.IsValidButtonTouch(2) && !s.IsValidButtonTouch(1));
	}

	[Fact]
	public void FreeFlingDeceleratesPastSeveralNodesAndAHarderOneStopsAtTheLimit()
	{
		Host.Reset();
		Scroller s = null;
		Host.Build(() => s = Scroller(4, 10));
		var nodes = new List<int>();
		s.ScrollerCloserToNewNodeEvent += nodes.Add;
		Drag(600, 480, -20, 6);
		H.Wait(4);
		Assert.Equal(ScrollerState.awaitingInput, s.GetState());
		// With nodes 4 apart, −21.69 lies past node 5 at −20, which is why nodes 1 to 5 are each
		// reported once.
		Assert.Equal(-21.69f, X(s), 2);
		Assert.Equal(new[] { 1, 2, 3, 4, 5 }, nodes);
		Drag(600, 480, -60, 6);
		H.Wait(4);
		// The harder fling stops at −36, the position of the last node.
		Assert.Equal(-36f, X(s), 3);

		// the same fling in real time while the game is paused
		Host.Reset();
		Host.Build(() => (s = Scroller(4, 10)).gameObject.AddComponent<TimescaleIndependent>());
		s.isTimescaleIndependent = true;
		// At time scale 0, the same fling must still reach −21.69, through the flag and the
		// TimescaleIndependent component; LerpToNode(2) then lands at 2·4 = −8.
		Time.timeScale = 0;
		Drag(600, 480, -20, 6);
		H.Wait(4);
		Assert.Equal((ScrollerState.awaitingInput, -21.69f), (s.GetState(), (float)Math.Round(X(s), 2)));
		s.LerpToNode(2);
		H.Wait(1);
		Assert.Equal(-8f, X(s), 3);
	}

	[Fact]
	public void ScrollBarFollowsPercentageInManualLimitsAndShowsWhileScrolling()
	{
		Host.Reset();
		Scroller s = null;
		ScrollBar bar = null;
		Host.Build(() =>
		{
			s = Scroller(0, 0);
			bar = Fader(new GameObject("Bar"), 0.1f).gameObject.AddComponent<ScrollBar>();
			bar.scrollBarTransform = bar.transform;
			bar.scrollLimits = new Vector2(-1, 1);
			bar.scroller = s;
			bar.onlyShowWhenScrollerActive = true;
		});
		s.SetManualScrollLimits(new Vector2(-20, 0));
		Frames(1);
		// The bar starts hidden because the scroller has not moved yet.
		Assert.Equal(0f, Alpha(bar));
		s.SetScrollerPercentage(0.75f);
		Frames(10);
		Assert.Equal(1f, Alpha(bar));
		H.Wait(1);
		// 75 % of the limits −20…0 gives −15; on the bar's limits −1…1 this maps to −1 + 0.75·2 =
		// 0.5, and once scrolling stops the bar fades back to 0 alpha.
		Assert.Equal((-15f, 0.5f, 0f), (X(s), bar.transform.localPosition.x, Alpha(bar)));
	}

	[Fact]
	public void ScrollerContentFadesAsItScrollsPastTheBoundaries()
	{
		Host.Reset();
		Scroller s = null;
		Host.Build(() =>
		{
			s = Scroller(2, 3);
			var fade = s.gameObject.AddComponent<FadeScrollerElements>();
			fade.scroller = s;
			fade.elements = new[] { Fader(s.anchor.gameObject, 1).gameObject, Fader(s.nodes[1].gameObject, 1).gameObject };
			fade.fadeBoundaries = new Vector2(-1, 1);
			fade.totalFadeDistance = 2;
		});
		Frames(1);
		// Node 1 sits at x 2, which is 1 past the boundary at 1; over a fade distance of 2 that
		// gives alpha 0.5, while the anchor at 0 is inside and stays at 1.
		Assert.Equal((1f, 0.5f), (Alpha(s.anchor), Alpha(s.nodes[1])));
		s.LerpToNode(1);
		H.Wait(1);
		// After moving to node 1, the anchor sits at −2, 1 past −1, giving 0.5, and node 1 reaches
		// x 0 and is fully shown.
		Assert.Equal((0.5f, 1f), (Alpha(s.anchor), Alpha(s.nodes[1])));
	}

	[Fact]
	public void ColourTransitionsPlayOnceLoopAndPingPong()
	{
		// alpha 1 to 0 in 1 s: at 0.5, 1.25, 2.25 s; renderer shown
		string[] table = { "0.5 0 0 False", "0.5 0.75 0.75 True", "0.5 0.25 0.75 True" };
		for (MCTPlayMode mode = 0; mode <= MCTPlayMode.pingPongLoop; mode++)
		{
			Host.Reset();
			MaterialColorTransition mct = null;
			Host.Build(() =>
			{
				mct = Fader(new GameObject("T"), 1).mcts[0];
				mct.atStart = true;
				mct.mctPlayMode = mode;
			});
			string seen = "";
			// The readings fall at 0.5, 1.25 and 2.25 s. Looping gives 0.75 then 0.75, 0.25 s into
			// each cycle; ping-pong is 0.25 s into the way back at 1.25 s, which gives 0.25.
			foreach (int n in new[] { 2, 3, 4 })
			{
				Frames(n, 0.25f);
				seen += Alpha(mct) + " ";
			}
			Assert.Equal(mode + " " + table[(int)mode], mode + " " + seen + mct.renderer.enabled);
		}
	}

	[Fact]
	public void ScreenFlashFadesOutAndHidesAndTheGroupSnapsAndSetsInBetween()
	{
		Host.Reset();
		MaterialColorTransitionGroup group = null;
		Host.Build(() =>
		{
			(group = Fader(new GameObject("Screen"), 1)).gameObject.AddComponent<ScreenTransition>();
			group.mcts = new[] { group.mcts[0], Fader(new GameObject("Other"), 1).mcts[0] };
		});
		Func<string> alphas = () => Alpha(group) + " " + Alpha(group.mcts[1]);
		ScreenTransition.inst.Flash();
		Assert.Equal(1f, Alpha(group));
		Frames(4, 0.25f);
		Assert.False(group.renderer.enabled);
		// A quarter of the way from colour 0 (alpha 1) to colour 1 (alpha 0) gives 0.75 on both
		// transitions, and it shows the hidden renderer again.
		group.SetInbetweenColor(0, 1, 0.25f);
		Assert.Equal((true, "0.75 0.75"), (group.renderer.enabled, alphas()));
		group.SnapToLowestAlphaColor();
		Assert.Equal("0 0", alphas());
	}

	[Fact]
	public void OnlyADragStartingInsideTheTouchAreaMovesTheScroller()
	{
		// touch areas are top-left based, in screen fractions or pixels
		foreach (var row in new[] { (false, 320, 900, true), (false, 320, 100, false), (true, 100, 480, true), (true, 500, 480, false) })
		{
			Host.Reset();
			Scroller s = null;
			Host.Build(() =>
			{
				var area = (s = Scroller(0, 0)).gameObject.AddComponent<TouchArea>();
				area.pixels = row.Item1;
				// The touch y is measured from the bottom and the area from the top: y 900 becomes
				// 960 − 900 = 60, inside the top half, while y 100 becomes 860 and is outside. A
				// pixel width of 320 takes x 100 but not x 500.
				area.touchArea = row.Item1 ? new Rect(0, 0, 320, 960) : new Rect(0, 0, 1, 0.5f);
			});
			s.SetManualScrollLimits(new Vector2(-20, 0));
			Drag(row.Item2, row.Item3, -10, 5, 0, false);
			Assert.Equal(row.Item4, X(s) < 0);
		}
	}

	[Fact]
	public void TextBoxStacksItsTextsAndScrollsNoFurtherThanTheirEnd()
	{
		Host.Reset();
		TextBox box = null;
		Host.Build(() =>
		{
			Scroller s = Scroller(0, 0);
			s.scrollDirection = ScrollDirection.vertical;
			box = s.gameObject.AddComponent<TextBox>();
			box.scroller = s;
			box.spriteTexts = new[] { Text("a\nb", s.anchor), Text("c", s.anchor) };
			box.spaceBetweenTexts = 0.5f;
			box.bufferAtEnd = 1;
		});
		Transform anchor = box.scroller.anchor, second = box.spriteTexts[1].transform;
		Frames(3);
		// The first text's two lines plus the 0.5 spacing put the second text at −2.5.
		Assert.Equal(-2.5f, second.position.y, 3);
		Drag(320, 300, 0, 30, 0, true, 10);
		H.Wait(2);
		// The upward drag stops at the content's end, 2 + 0.5 + 1 = 3.5, plus the bufferAtEnd of
		// 1, which gives 4.5.
		Assert.Equal(4.5f, anchor.localPosition.y, 3);
		box.ChangeText("a\nb\nc\nd");
		Frames(3);
		// With four lines the second text moves down to −(4 + 0.5), and changing the text puts the
		// anchor back at 0.
		Assert.Equal((-4.5f, 0f), (second.position.y, anchor.localPosition.y));
	}

	[Fact]
	public void DialogueTypesOneCharacterAtATimeUntilForcedComplete()
	{
		Host.Reset();
		TextDialogue d = null;
		Host.Build(() =>
		{
			(d = Add<TextDialogue>("D")).spriteText = Text("Hi!", null);
			d.atStart = true;
			d.charFrequency = 0.1f;
		});
		Func<string> seen = () => d.spriteText.text + d.GetDialogueComplete().ToString()[0] + " ";
		string s = "";
		for (int i = 0; i < 4; i++)
		{
			Host.Frame(0.1f);
			s += seen();
		}
		d.ChangeText("Bye");
		s += seen();
		d.ForceDialogueComplete();
		d.HideText();
		// Each 0.1 s frame adds one character until "Hi!" is complete. ChangeText restarts typing
		// from its first character, ForceDialogueComplete fills in the rest, and HideText turns
		// the renderer off.
		Assert.Equal("HF HiF Hi!T Hi!T BF ByeT False", s + seen() + d.spriteText.renderer.enabled);
	}

	[Fact]
	public void TextInputFieldShowsTypingAndReportsItWhenTheKeyboardCloses()
	{
		Host.Reset();
		TextInputField field = null;
		Host.Build(() => (field = Add<TextInputField>("F")).inputSpriteText = Text("", null));
		string closed = null;
		field.ClosedKeyboardEvent += t => closed = t;
		field.Display();
		var kb = TouchScreenKeyboard.lastOpened;
		kb.text = "Bob";
		Frames(1);
		// Typing is mirrored into the field after a frame, but the closed event waits for the
		// keyboard to report done.
		Assert.Equal(("Bob", null), (field.GetInputString(), closed));
		kb.done = true;
		Frames(1);
		Assert.Equal(("Bob", false), (closed, field.enabled));
		field.LockKeyboard(true);
		field.Display();
		// While the keyboard is locked, Display opens no new keyboard, so lastOpened is still the
		// same one.
		Assert.Same(kb, TouchScreenKeyboard.lastOpened);
	}

	[Fact]
	public void TextInfoAndStringArraysWriteBackAndReadAgainFromPrefs()
	{
		Host.Reset();
		PlayerPrefs.SetString("Rows", "x ~ 1 | y ~ 2");
		ImportTextInfo info = null;
		StringInfoArrays rows = null;
		Action<TextAsset> load = asset => Host.Build(() =>
		{
			(info = Add<ImportTextInfo>("I")).playerPrefName = "Info";
			info.textAsset = asset;
			(rows = Add<StringInfoArrays>("R")).playerPrefName = "Rows";
		});
		load(new TextAsset(" a | b |c "));
		Assert.Equal(new[] { "a", "b", "c" }, info.textStrings);
		info.UpdateValue(1, "B");
		rows.UpdateValue(1, 1, "5", true);
		// Spaces around the separators are dropped both when the asset is read and when the values
		// are written back to the prefs.
		Assert.Equal("a|B|c x~1|y~5", PlayerPrefs.GetString("Info") + " " + PlayerPrefs.GetString("Rows"));
		load(null);
		// The rebuild has no text asset, so these values can only have come back from the prefs
		// written above.
		Assert.Equal("B 5 True", info.Get(1) + " " + rows.GetValue(1, 1) + " " + rows.ColumnContains(0, "y"));
		Host.Build(() => (info = Add<ImportTextInfo>("I")).onAwake = false);
		// With onAwake off, nothing is loaded when the component wakes, and the strings stay null.
		Assert.Null(info.textStrings);
	}

	[Fact]
	public void InterpretTouchEasesToTheDragAddsTheFlingAndClampsAtOne()
	{
		Host.Reset();
		InterpretTouchDistAccel touch = null;
		Host.Build(() => (touch = Add<TouchDistance>("T").gameObject.AddComponent<TouchAcceleration>().gameObject.AddComponent<InterpretTouchDistAccel>()).valueDamping = 10);
		string seen = "";
		foreach (var (dx, n, rest) in new[] { (8, 64, 15), (25, 4, 0), (100, 10, 0) })
		{
			Drag(0, 480, dx, n, rest);
			H.Wait(2);
			seen += Math.Round(touch.GetCurrentValue().x, 3) + " ";
		}
		// One touch object serves all three rows. A slow 512 px drag reads 0.5, the flings that
		// follow raise it to 0.642, and the hardest fling is held at 1.
		Assert.Equal("0.5 0.642 1 ", seen);
	}

	[Fact]
	public void TriggerEventReportsEnterStayAndExit()
	{
		Host.Reset();
		TriggerEvent t = null;
		Transform other = null;
		Host.Build(() =>
		{
			(t = Add<BoxCollider>("A").gameObject.AddComponent<TriggerEvent>()).collider.isTrigger = true;
			(other = Add<BoxCollider>("B").transform).position = new Vector3(3, 0, 0);
		});
		var seen = new List<string>();
		t.TriggerEnterEvent += c => seen.Add("enter " + c.name);
		t.TriggerStayEvent += c => seen.Add("stay " + c.name);
		t.TriggerExitEvent += c => seen.Add("exit " + c.name);
		Frames(1);
		other.position = Vector3.zero;
		Frames(2);
		other.position = new Vector3(3, 0, 0);
		Frames(2);
		// B starts 3 units away, overlaps for two frames (enter, then stay), and is moved off
		// again, so each event is reported once.
		Assert.Equal(new[] { "enter B", "stay B", "exit B" }, seen);
	}

	[Fact]
	public void RendererHelpersScrollAssignAndHide()
	{
		Host.Reset();
		MaterialScroller scroll = null;
		Renderer r = null;
		var tex = new Texture2D(2, 2);
		Host.Build(() =>
		{
			(scroll = Add<MeshRenderer>("S").gameObject.AddComponent<MaterialScroller>()).offsetSpeed = new Vector2(1, 2);
			r = Add<MeshRenderer>("G");
			r.gameObject.AddComponent<MaterialAssigner>().materials = new[] { null, new Material { name = "M" } };
			r.gameObject.AddComponent<TextureAssigner>().textures = new[] { null, tex };
			r.gameObject.AddComponent<HideRendererOnStart>();
		});
		Material scrolled = scroll.renderer.material;
		Host.Frame(0.5f);
		scroll.Enable(true);
		Host.Frame(0.5f);
		// The scroller only moved during the second half-second, after Enable(true): (1, 2)·0.5 =
		// (0.5, 1). HideRendererOnStart has turned G's renderer off.
		Assert.Equal((new Vector2(0.5f, 1), false), (scrolled.mainTextureOffset, r.enabled));
		UnityEngine.Object.Destroy(scroll.gameObject);
		r.GetComponent<MaterialAssigner>().SetRendererMaterial(1);
		r.GetComponent<TextureAssigner>().AssignTexture(1);
		Frames(1);
		// Destroying the object also ends its material instance, and the assert expects the
		// material copied through renderer.material to carry the " (Instance)" suffix.
		Assert.Equal((true, "M (Instance)", tex), (scrolled == null, r.material.name, r.material.mainTexture));
	}

	[Fact]
	public void FindersSeeHomeAndArrayAndLerpHelpersKeepBounds()
	{
		H.Start();
		Transform[] pages = MainMenu.inst.scroller.nodes, slots = { null, pages[0], pages[1], null };
		Assert.Equal(12, GetChildObjectsByType.GetButtonIDRouters(pages[0].gameObject).Length);
		Assert.Equal("HomeCamera", GetSceneObjectsByType.GetCameras()[0].name);
		Assert.Contains(MainMenu.inst, GetSceneObjectsByType.GetMenuBases());
		// In {null, page, page, null}, the lowest filled index is 1 and the highest is 2, and the
		// two null slots mean the array is not full.
		Assert.Equal((1, 2, false), (ArraysExtended.GetLowestObjectIndex(slots), ArraysExtended.GetHighestObjectIndex(slots), ArraysExtended.IsArrayFull(slots)));
		// The assert expects val to be clamped to 0…1: −1 reads back as 0 and 2 as 1.
		Assert.Equal((0f, 1f), (new LerpValue { val = -1 }.val, new LerpValue { val = 2 }.val));
	}
}
