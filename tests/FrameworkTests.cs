/*
 * Checks the reusable framework components one behaviour per test. Each test resets the host,
 * builds its objects inside Host.Build, then advances time with Host.Frame and checks positions,
 * flags, events or stored values. The static helpers share set-up: Slider gives any object the
 * same 0.5 s slide to y = -10, BuildReplayedObject and RecordFlightAndRewind prepare a recorded
 * flight for both replay tests, and BuildAchievements builds a group from a fixed list so a second
 * build can show what the first stored. The expected values come from accumulated frame times, so
 * the order and length of each Frame call matter.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// 001_part's framework jobs, run through the engine stand-in.
public class FrameworkTests
{
	/// <summary>
	/// Empty subclass used as the menu component; the test relies only on behaviour inherited from
	/// AnimatedMenuBase.
	/// </summary>
	class SlideMenu : AnimatedMenuBase {}

	/// <summary>
	/// Empty subclass used as the group component; every call below is inherited from
	/// AchievementGroupControl.
	/// </summary>
	class Achievements : AchievementGroupControl {}

	// slides from local (0,0,0) shown to (0,-10,0) hidden in 0.5 s
	static CurveAnimationTransform Slider(GameObject go)
	{
		CurveAnimationTransform slider = go.AddComponent<CurveAnimationTransform>();
		slider.end = new Vector3(0, -10, 0);
		// With a 0.5 s length, a 0.25 s frame lands exactly halfway, which is where the -5 checks
		// below come from.
		slider.animationLength = 0.5f;
		return slider;
	}

	// the bird comes before the ReplayControl, so it takes its last rewind step before the control stops it
	static ReplayControlObject BuildReplayedObject()
	{
		ReplayControlObject replayed = null;
		Host.Build(() =>
		{
			GameObject bird = new GameObject("Bird");
			bird.AddComponent<CurveAnimations>();
			replayed = bird.AddComponent<ReplayControlObject>();
			replayed.replayTransform = bird.transform;
			new GameObject("Replay").AddComponent<ReplayControl>();
		});
		// One frame runs before returning, so the components have had their first update before a
		// test goes through ReplayControl.inst.
		Host.Frame(0.1f);
		return replayed;
	}

	// records 0.9 s of a flight along x = 10 * time, then starts rewinding
	static void RecordFlightAndRewind(Transform bird)
	{
		ReplayControl.inst.Record();
		// Nine 0.1 s frames with the bird at x = i during frame i, so the recording holds x = 1 to
		// 9 over 0.9 s after a start at x = 0.
		for (int i = 1; i <= 9; i++)
		{
			bird.position = new Vector3(i, 0, 0);
			Host.Frame(0.1f);
		}
		ReplayControl.inst.Rewind();
	}

	static AchievementGroupControl BuildAchievements()
	{
		AchievementGroupControl group = null;
		Host.Build(() =>
		{
			group = new GameObject("Achievements").AddComponent<Achievements>();
			AchievementsIO scores = group.gameObject.AddComponent<AchievementsIO>();
			// Entries are separated by '|' and fields by '~'; the tests read the last field as the
			// goal, giving goals 5, 10 and 20 for ids 0, 1 and 2.
			scores.textAsset = new TextAsset("Starter ~ Score 5 ~ 5 | Pro ~ Score 10 ~ 10 | Master ~ Score 20 ~ 20");
			group.achievementSets = new[] { scores };
		});
		return group;
	}

	[Fact]
	public void AnimatedMenuAndPopupSlideInOnDisplayAndOutOnHide()
	{
		Host.Reset();
		SlideMenu menu = null;
		GUIPopup popup = null;
		Host.Build(() =>
		{
			menu = new GameObject("Menu").AddComponent<SlideMenu>();
			menu.guiParent = new GameObject("Panel");
			menu.guiParent.transform.parent = menu.transform;
			menu.cats = new[] { Slider(menu.guiParent) };
			popup = new GameObject("Popup").AddComponent<GUIPopup>();
			popup.curveAnimationTransform = Slider(popup.gameObject);
		});
		// After the first frame the menu's panel is inactive, so a menu starts hidden.
		Host.Frame(0.1f);
		Assert.False(menu.guiParent.activeSelf);

		menu.Display();
		popup.Hide();
		// A quarter second is half the slide: the menu, rising from -10 to 0, is at -5, and the
		// popup is still on its way down.
		Host.Frame(0.25f);
		Assert.True(menu.guiParent.activeSelf);
		Assert.Equal(-5f, menu.guiParent.transform.localPosition.y, 3);
		Assert.True(popup.GetIsMoving());
		// The second quarter completes both slides, and the popup now reports hidden rather than
		// moving.
		Host.Frame(0.25f);
		Assert.Equal(0f, menu.guiParent.transform.localPosition.y, 3);
		Assert.Equal(-10f, popup.transform.localPosition.y, 3);
		Assert.True(popup.GetIsHidden());

		menu.Hide();
		popup.Display();
		// A single 0.5 s frame swaps them both, so one long step must still land exactly on each
		// end point.
		Host.Frame(0.5f);
		Assert.Equal(-10f, menu.guiParent.transform.localPosition.y, 3);
		Assert.Equal(0f, popup.transform.localPosition.y, 3);
		Assert.False(popup.GetIsMoving() || popup.GetIsHidden());
	}

	[Fact]
	public void ButtonShrinksWhilePressedAndReturnsWhenTheFingerSlidesOff()
	{
		Host.Reset();
		Transform button = null;
		Host.Build(() =>
		{
			Camera cam = new GameObject("Camera").AddComponent<Camera>();
			cam.orthographic = true;
			cam.orthographicSize = 5;
			cam.transform.position = new Vector3(0, 0, -10);
			ButtonUIManager manager = new GameObject("Buttons").AddComponent<ButtonUIManager>();
			manager.cameras = new[] { cam };
			manager.cullingMask = -1;
			ButtonUI ui = new GameObject("Play").AddComponent<ButtonUI>();
			ui.gameObject.AddComponent<BoxCollider>();
			ui.materialStates = new Material[0];
			ui.AddScaleFunctionality();
			button = ui.transform;
		});

		// The touch at (320, 480) is the point the test expects to hit the button's collider at
		// the origin, seen through the orthographic camera.
		Host.FingerDown(0, 320, 480);
		Host.Frame(0.05f);
		// Two frames pass before the check, so the press is registered and the shrink to 0.9 of
		// full size can settle.
		Host.Frame(0.1f);
		Assert.Equal(0.9f, button.localScale.x, 3);

		// The same finger moves to (20, 20), off the button, and releasing it there must still
		// restore scale 1.
		Host.FingerDown(0, 20, 20);
		Host.Frame(0.05f);
		Host.Frame(0.1f);
		Host.FingerUp(0);
		Host.Frame(0.05f);
		Assert.Equal(1f, button.localScale.x, 3);
	}

	[Fact]
	public void ReplayRewindsARecordedFlightToItsStartAndPlaysItBackAlongItsPath()
	{
		Host.Reset();
		Transform bird = BuildReplayedObject().transform;

		RecordFlightAndRewind(bird);
		// The rewind runs back at recording speed: 0.4 s back from x = 9 gives x = 5.
		Host.Frame(0.4f);
		Assert.Equal(5f, bird.position.x, 1);
		// Another 0.6 s goes past the start of the recording, so the bird is at x = 0, where it
		// was before Record, and the control is idle again.
		Host.Frame(0.6f);
		Assert.Equal(0f, bird.position.x, 3);
		Assert.Equal(ReplayState.idle, ReplayControl.inst.GetState());

		ReplayControl.inst.Play();
		// Playback runs forward from the start: 0.3 s gives x = 3, 0.8 s gives x = 8, and at 1 s
		// it has passed the end at x = 9 and returns to idle.
		Host.Frame(0.3f);
		Assert.Equal(3f, bird.position.x, 1);
		Host.Frame(0.5f);
		Assert.Equal(8f, bird.position.x, 1);
		Host.Frame(0.2f);
		Assert.Equal(9f, bird.position.x, 1);
		Assert.Equal(ReplayState.idle, ReplayControl.inst.GetState());
	}

	[Fact]
	public void ReplayPlaysRecordedFloatValuesBack()
	{
		Host.Reset();
		ReplayControlObject replayed = BuildReplayedObject();
		Transform bird = replayed.transform;
		// Each recorded sample also stores float slot 1 as twice the bird's x, so 2 at x = 1 up to
		// 18 at x = 9.
		replayed.FloatVariablesRequestEvent += () => replayed.RecordFloatValue(1, bird.position.x * 2);

		RecordFlightAndRewind(bird);
		// One second finishes the rewind and leaves the control idle, so Play can start.
		Host.Frame(1f);
		ReplayControl.inst.Play();
		Host.Frame(0.5f);

		// Half a second of playback is x = 5, so slot 1 must give 10.
		Assert.Equal(10f, replayed.EvaluateFloatValue(1), 1);
	}

	[Fact]
	public void AchievementsCompleteWhenAScoreReachesTheirGoalsAndAreRemembered()
	{
		Host.Reset();
		AchievementGroupControl group = BuildAchievements();
		List<int> completed = new List<int>();
		group.CompletedAchievement += (set, id) => completed.Add(id);

		// A score of 12 passes the goals 5 and 10 but not 20; the repeated call must not fire the
		// event again, so ids 0 and 1 appear once each.
		group.EvaluateScoreAgainstAchievementType(0, 12);
		group.EvaluateScoreAgainstAchievementType(0, 12);
		Assert.Equal(new[] { 0, 1 }, completed);

		// A fresh group built from the same list reads the completed state back, so the state was
		// stored beyond the first instance.
		AchievementGroupControl later = BuildAchievements();
		Assert.Equal(2, later.GetTotalAchieved(0));
		Assert.True(later.HasAchieved(0, 1));
		Assert.False(later.HasAchievedAll());
		Assert.Equal("Pro", later.GetTitle(0, 1));
	}

	[Fact]
	public void BestScoreAndCurrencyAreKeptInPlayerPrefsButNotAsPlainNumbers()
	{
		Host.Reset();
		// The currency is stored first so that the current total is a known baseline for the
		// increment check.
		CurrencyControl.StoreCurrency();
		int currency = CurrencyControl.totalCurrencyCollected;
		ScoreControl.ResetCurrentScore();
		ScoreControl.IncrementScore(42);

		ScoreControl.SaveScore();
		CurrencyControl.IncrementCurrency(800);

		Assert.Equal(42, ScoreControl.bestScore);
		Assert.Equal(currency + 800, CurrencyControl.totalCurrencyCollected);
		// Neither key holds its value as a plain int or string, so reading them directly returns
		// the defaults.
		foreach (string name in new[] { "HighscorePref", "Currency" })
		{
			Assert.Equal(0, PlayerPrefs.GetInt(name));
			Assert.Equal("", PlayerPrefs.GetString(name));
		}
	}

	[Fact]
	public void PopupInstantDisplayShowsTheBackdropAtFullColourAndWorksWithoutOne()
	{
		Host.Reset();
		GUIPopup popup = null, bare = null;
		GameObject backdrop = null;
		Host.Build(() =>
		{
			bare = new GameObject("Bare").AddComponent<GUIPopup>();
			bare.curveAnimationTransform = Slider(bare.gameObject);
			popup = new GameObject("Popup").AddComponent<GUIPopup>();
			popup.curveAnimationTransform = Slider(popup.gameObject);
			backdrop = new GameObject("Backdrop");
			backdrop.AddComponent<MeshRenderer>().material = new Material();
			backdrop.AddComponent<BoxCollider>();
			MaterialColorTransition fade = backdrop.AddComponent<MaterialColorTransition>();
			fade.colors = new[] { new Color(0, 0, 0, 0), new Color(0, 0, 0, 0.5f) };
			popup.backdrop = backdrop.AddComponent<MenuBackdrop>();
		});
		// The popup is hidden instantly first, so InstantDisplay has to move it all the way back
		// and turn the backdrop on.
		popup.InstantHide();

		popup.InstantDisplay();

		Assert.Equal(0f, popup.transform.localPosition.y, 3);
		Assert.True(backdrop.renderer.enabled && backdrop.collider.enabled);
		// Full colour means the fade's last entry, whose alpha is 0.5.
		Assert.Equal(0.5f, backdrop.renderer.material.color.a, 3);
		// The popup without a backdrop goes through the same pair of calls and must not need one.
		bare.InstantHide();
		bare.InstantDisplay();
		Assert.Equal(0f, bare.transform.localPosition.y, 3);
	}
}
