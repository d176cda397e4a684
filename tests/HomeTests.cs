/*
 * Drives the Home scene through ExampleHost by pressing named buttons and waiting simulated time,
 * then checks the resulting Unity objects and static game state. Each test starts the host afresh.
 * The leaderboard and email tests first page the menu scroller right to reach their screens, and
 * the leaderboard test fills in Facebook scores before connecting. Checks read displayed text,
 * active flags, audio volumes, static counters and captured console output.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The Home scene's jobs, played through the example host as a player would.
public class HomeTests
{
	/// <summary>
	/// Each right-arrow press turns one menu page and is followed by one second of simulated time,
	/// so two pages reach the leaderboard and three reach the email page.
	/// </summary>
	static void PageRight(int pages)
	{
		for (int i = 0; i < pages; i++)
		{
			ExampleHost.Press("ArrowRight");
			ExampleHost.Wait(1f);
		}
	}

	[Fact]
	public void PlayHidesTheHomeMenuAndStartsAGame()
	{
		ExampleHost.Start();

		// The menu hides and the loading screen shows at once, but the game controller only exists
		// once a simulated second has passed.
		ExampleHost.Press("Play");
		Assert.False(MainMenu.inst.gameObject.activeSelf);
		Assert.True(LoadingScreen.inst.renderer.enabled);

		ExampleHost.Wait(1f);
		Assert.True(GameControl.inst != null);
		Assert.False(LoadingScreen.inst.renderer.enabled);
	}

	[Fact]
	public void AudioButtonCyclesTheSettingAndTheVolumesFollow()
	{
		ExampleHost.Start();
		AudioSource music = GameMusic.instance.audio;
		AudioSource effects = MainMenu.inst.scroller.audio;

		// Starting from on, each press steps on, justFX, off and back to on; justFX silences the
		// music while keeping effects at full volume.
		foreach (string expected in new[] { "justFX 0 1", "off 0 0", "on 1 1" })
		{
			ExampleHost.Press("Audio");
			Assert.Equal(expected, AudioControl.currentAudioSetting + " " + music.volume + " " + effects.volume);
		}
	}

	[Fact]
	public void CharacterButtonUnlocksWithEnoughCurrencyAndNothingWithTooLittle()
	{
		ExampleHost.Start();
		// 150 is too little for the Parrot, so that press leaves the currency, the unlock and the
		// Bird selection untouched, while the Chicken costs 100, leaving 50 and becoming the
		// current character.
		CurrencyControl.IncrementCurrency(150);

		ExampleHost.Press("Character_Parrot");
		Assert.Equal(150, CurrencyControl.totalCurrencyCollected);
		Assert.Equal(CharacterControl.Character.Bird, CharacterControl.currentCharacter);
		Assert.False(CharacterControl.IsCharacterUnlocked(CharacterControl.Character.Parrot));

		ExampleHost.Press("Character_Chicken");
		Assert.Equal(50, CurrencyControl.totalCurrencyCollected);
		Assert.Equal(CharacterControl.Character.Chicken, CharacterControl.currentCharacter);
	}

	[Fact]
	public void LeaderboardRowsShowRankNameAndScoreAfterFacebookLogin()
	{
		FacebookManager.ResetForTests();
		ExampleHost.Start();
		Application.LoadLevel("Home");	// Home again: only its new menu hears the leaderboard
		// Ties share a rank and the next rank skips, so both 40s show rank 2 and the 30 shows rank
		// 4. Ten friends outrank the player, so the player's entry at 10 fills the last row with
		// rank 11, and names show upper-case.
		int[] scores = { 50, 40, 40, 30, 29, 28, 27, 26, 25, 24 };
		for (int i = 0; i < scores.Length; i++)
			FacebookManager.AddScoreForTests("f" + i, "Friend" + i, scores[i]);
		FacebookManager.AddScoreForTests("1000", "Player", 10);	// the stand-in's own player, eleventh

		PageRight(2);
		ExampleHost.Press("FacebookConnect");

		HighscoreEntry[] rows = ((ScoreMenu)UnityEngine.Object.FindObjectsOfType(typeof(ScoreMenu))[0]).highscoreEntries;
		Func<int, string> row = i => rows[i].rankText.text + " " + rows[i].nameText.text + " " + rows[i].scoreText.text;
		Assert.Equal("1 FRIEND0 50", row(0));
		Assert.Equal("2 FRIEND2 40", row(2));
		Assert.Equal("4 FRIEND3 30", row(3));
		Assert.Equal("11 Player 10", row(9));
		// Reads the private static event on FBControl by reflection; a single listener means only
		// one menu still hears updates although Home loaded twice.
		Delegate heard = (Delegate)typeof(FBControl).GetField("LeaderboardUpdateEvent", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
		Assert.Single(heard.GetInvocationList());
	}

	[Fact]
	public void LeaderboardTabsSwitchToComingSoonAndBack()
	{
		ExampleHost.Start();
		ScoreMenu menu = (ScoreMenu)UnityEngine.Object.FindObjectsOfType(typeof(ScoreMenu))[0];
		PageRight(2);

		ExampleHost.Press("TabSocial");
		Assert.True(menu.socialScoreMenu.activeSelf && menu.socialScoreMenu.GetComponent<SocialScoreLeaderboard>().comingSoonText.activeSelf);
		Assert.True(menu.socialScoreSelectToggle.objects[1].activeSelf && menu.facebookSelectToggle.objects[0].activeSelf);
		Assert.False(menu.facebookMenu.activeSelf);

		ExampleHost.Press("TabFacebook");
		Assert.True(menu.facebookMenu.activeSelf && menu.facebookSelectToggle.objects[1].activeSelf);
		Assert.False(menu.socialScoreMenu.activeSelf);
	}

	[Fact]
	public void EmailCarriesSubjectBodyAndLinksEveryTime()
	{
		ExampleHost.Start();
		PageRight(3);

		// Console output is captured across both presses and restored before asserting, so a
		// failed assert still leaves output going to the real console.
		StringWriter printed = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(printed);
		ExampleHost.Press("Email");
		ExampleHost.Press("Email");
		Console.SetOut(console);

		// Both presses must print the identical composer line, with the body's newlines escaped as
		// backslash-n inside the quoted text.
		string[] emails = Array.FindAll(printed.ToString().Split('\n'), line => line.Contains("Email composer"));
		Assert.Equal(2, emails.Length);
		Assert.Equal(emails[0], emails[1]);
		Assert.Contains("subject 'Flappy Death Run'", emails[0]);
		Assert.Contains("Loving the Huge BirdZilla and CatZilla!\\n\\niOS: http://itunes.apple.com/app/id912127410\\nAndroid: https://play.google.com/store/apps/details?id=com.pelrara.flappydeathrun'", emails[0]);
	}
}
