/*
 * Plays the Game scene through ExampleHost and checks flying, slowing down, scoring, collecting,
 * dying and the end-of-game buttons. StartGame goes from a fresh start through the menu into a
 * mode and returns the running GameControl, whose obstacles and collectables the tests then reach
 * into. PutOnBird shifts an object by the offset from a chosen part to the bird, so the part lands
 * exactly on the bird, and Obstacle picks an obstacle by the tag of its first pillar. Several
 * tests call StartGame more than once, and each call begins a new game.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The Game scene's jobs, played through the example host; where a place must be forced (an obstacle or a
// collectable on the bird), the scene's objects are moved directly.
public class GameTests
{
	static GameControl StartGame(string mode)
	{
		ExampleHost.Start();
		ExampleHost.Press("Play");
		// A second lets the play menu open before the mode button is pressed.
		ExampleHost.Wait(1f);
		ExampleHost.Press(mode);
		return GameControl.inst;
	}

	static Transform Bird
	{
		get { return BirdControl.inst.transform; }
	}

	static void Flap()
	{
		ExampleHost.Down(0, 320f, 480f);
		ExampleHost.Up(0);
	}

	// moves the whole so that its part sits on the bird
	static void PutOnBird(Transform whole, Transform part)
	{
		whole.position += Bird.position - part.position;
	}

	static IndividualObstacle Obstacle(string hazard)
	{
		// Returns null if no obstacle's first pillar has that tag.
		return Array.Find(GameControl.inst.obstacles, o => o.physicalPillars[0].tag == hazard);
	}

	[Fact]
	public void TapModeFlapsAndHoldModeLiftsWhileHeld()
	{
		StartGame("Tap");
		ExampleHost.Wait(0.5f);
		// Half a second after the start the bird is falling, and one tap must lift it within 0.1
		// s.
		float falling = Bird.position.y;
		Flap();
		ExampleHost.Wait(0.1f);
		Assert.True(Bird.position.y > falling);

		StartGame("Hold");
		// With the finger held, the bird has climbed above 150 after 0.5 s; once the finger is
		// released it sinks below that height.
		ExampleHost.Down(0, 320f, 480f);
		ExampleHost.Wait(0.5f);
		float held = Bird.position.y;
		Assert.True(held > 150f);
		ExampleHost.Up(0);
		ExampleHost.Wait(1f);
		Assert.True(Bird.position.y < held);

		StartGame("Hold");
		ExampleHost.Down(0, 320f, 480f);
		ExampleHost.Wait(0.5f);
		Host.FingerUp(0, true);	// the system cancels the touch
		ExampleHost.Wait(1f);
		// A cancelled touch must end the hold just as a release does.
		Assert.True(Bird.position.y < held);
	}

	[Fact]
	public void HoldingTheSlowDownCornerSlowsTheGameAndMovesTheBirdBack()
	{
		StartGame("Tap");
		// Finger 1 at (80, 80) is in the default slow-down corner; while it is held, time runs at
		// 0.4 and the bird sits at x = -200.
		ExampleHost.Down(1, 80f, 80f);
		ExampleHost.Wait(0.5f);
		Assert.Equal(0.4f, Time.timeScale, 3);
		Assert.Equal(-200f, Bird.localPosition.x, 3);

		// Releasing restores normal time and returns the bird to x = -100.
		ExampleHost.Up(1);
		ExampleHost.Wait(0.5f);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(-100f, Bird.localPosition.x, 3);
	}

	[Fact]
	public void SlowDownCornerChosenTopLeftIsTheTouchAreaInTheGame()
	{
		ExampleHost.Start();
		ExampleHost.Press("Play");
		ExampleHost.Wait(1f);
		// Choosing this corner before the mode moves the touch area to (80, 880).
		ExampleHost.Press("SlowDown_1");
		ExampleHost.Press("Tap");

		ExampleHost.Down(1, 80f, 880f);
		ExampleHost.Wait(0.5f);
		Assert.Equal(0.4f, Time.timeScale, 3);
	}

	[Fact]
	public void PassingObstaclesScoresAndRaisesTheDifficulty()
	{
		GameControl game = StartGame("Tap");
		for (int i = 0; i < 3; i++)
		{
			Assert.Equal(0f, game.difficultyData.currentDifficultyValue);	// rises every third obstacle
			// Each obstacle is placed on the bird in turn, and 0.1 s lets it count as passed.
			PutOnBird(game.obstacles[i].transform, game.obstacles[i].transform);
			ExampleHost.Wait(0.1f);
		}
		Assert.Equal(3, ScoreControl.currentScore);
		Assert.True(game.difficultyData.currentDifficultyValue > 0f);
	}

	[Fact]
	public void FriendsPhotoShowsWhenTheScoreMatchesTheirs()
	{
		ExampleHost.Start();
		FacebookManager.ResetForTests();
		// A friend scored 1, so the player's first point matches and that friend's photo is shown.
		FacebookManager.AddScoreForTests("2000", "Friend", 1);
		FBControl.Login();
		ExampleHost.Press("Play");
		ExampleHost.Wait(1f);
		ExampleHost.Press("Tap");

		GameControl game = GameControl.inst;
		PutOnBird(game.obstacles[0].transform, game.obstacles[0].transform);
		ExampleHost.Wait(0.1f);
		Assert.True(game.otherScore.elements.activeSelf);
		Assert.Same(FBControl.GetPhotoForMatchingScore(1), game.otherScore.photoRenderer.material.mainTexture);
	}

	[Fact]
	public void CurrencyCollectedIsKeptAfterTheGame()
	{
		GameControl game = StartGame("Tap");
		// The collectable hides as soon as it is picked up; the amount is added to the total only
		// after the game.
		PutOnBird(game.currencyCollectable.transform, game.currencyCollectable.transform);
		ExampleHost.Wait(0.1f);
		Assert.False(game.currencyCollectable.collectableObject.activeSelf);

		ExampleHost.Wait(2f);	// falls to the ground
		Assert.Equal(1, CurrencyControl.totalCurrencyCollected);
	}

	[Fact]
	public void HatTakesOneHitThenTheBirdFlashesAndIsBrieflyInvincible()
	{
		GameControl game = StartGame("Tap");
		BirdCollisionControl collision = BirdControl.inst.collisionControl;
		PutOnBird(game.hatCollectable.transform, game.hatCollectable.transform);
		ExampleHost.Wait(0.1f);
		Assert.True(collision.isShielded);

		IndividualObstacle obstacle = Obstacle("SharpObstacle");
		// A sharp hit uses up the shield instead of ending the game and starts a flashing,
		// invincible spell, seen here as the fly sprite switched off.
		PutOnBird(obstacle.transform, obstacle.physicalPillars[0].transform);
		ExampleHost.Wait(0.1f);
		Assert.True(game.enabled);
		Assert.False(collision.isShielded);
		Assert.True(collision.isInvincible);
		Assert.False(BirdControl.inst.animationControl.flySpriteRenderer.enabled);

		ExampleHost.Wait(0.7f);
		Flap();
		ExampleHost.Wait(0.7f);
		// After 1.4 s more, the invincibility is over.
		Assert.False(collision.isInvincible);
	}

	[Fact]
	public void EachHazardKillsWithItsOwnDeathObjectAndSound()
	{
		string[] hazards = { "SharpObstacle", "ElectricObstacle", "FireObstacle", "BasicObstacle" };
		// The fire and the basic obstacle share the Thud sound.
		string[] sounds = { "Chopped", "Electrocuted", "Thud", "Thud" };
		for (int i = 0; i < hazards.Length; i++)
		{
			GameControl game = StartGame("Tap");
			IndividualObstacle obstacle = Obstacle(hazards[i]);
			PutOnBird(obstacle.transform, obstacle.physicalPillars[0].transform);
			ExampleHost.Wait(0.1f);

			Assert.False(game.enabled);
			BirdAnimationControl animation = BirdControl.inst.animationControl;
			// One flag per death kind in hazard order, and only the flag at the hazard's index may
			// be true; the chopped case counts as shown when its switch has exactly one sprite
			// renderer.
			bool[] shown = { animation.deathChoppedSwitch.GetComponentsInChildren<SpriteRenderer>().Length == 1, animation.deathElectrocuted.activeSelf, animation.deathFire.activeSelf, animation.deathDefault.activeSelf };
			for (int d = 0; d < shown.Length; d++)
				Assert.Equal(d == i, shown[d]);
			AudioSource[] birdAudio = Bird.GetComponentsInChildren<BirdAudioControl>()[0].GetComponents<AudioSource>();
			// Any of the sources on the bird's audio control may be the one playing the hazard's
			// clip.
			Assert.Contains(birdAudio, a => a.isPlaying && a.clip.name == sounds[i]);
		}
	}

	[Fact]
	public void PooDropsOnAnObstacleBelowTheBird()
	{
		GameControl game = StartGame("Tap");
		BirdPooControl poo = (BirdPooControl)UnityEngine.Object.FindObjectsOfType(typeof(BirdPooControl))[0];
		// An obstacle passing under the bird triggers the drop: the poo shows, plays its sound and
		// stops following.
		PutOnBird(game.obstacles[0].transform, game.obstacles[0].transform);
		ExampleHost.Wait(0.1f);
		Assert.True(poo.pooObject.activeSelf);
		Assert.True(poo.audio.isPlaying);
		Assert.False(poo.followTransform.enabled);

		// 0.6 s later it is hidden again and back at the bird's position.
		ExampleHost.Wait(0.6f);
		Assert.False(poo.pooObject.activeSelf);
		Assert.Equal(Bird.position, poo.transform.position);
	}

	[Fact]
	public void NewBestScoreIsKept()
	{
		GameControl game = StartGame("Tap");
		PutOnBird(game.obstacles[0].transform, game.obstacles[0].transform);
		// Two seconds is enough for the game to end and the best score to be saved as 1.
		ExampleHost.Wait(2f);
		Assert.Equal(1, ScoreControl.bestScore);

		ExampleHost.Press("Replay");
		ExampleHost.Wait(1f);
		ExampleHost.Press("Tap");
		ExampleHost.Wait(2f);
		// The replayed game ends with 0, which must not overwrite the best of 1.
		Assert.Equal(0, ScoreControl.currentScore);
		Assert.Equal(1, ScoreControl.bestScore);
	}

	[Fact]
	public void ReplayStartsAFreshGameWithAnInterstitialOnEveryThirdReplay()
	{
		StartGame("Tap");
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		// Console output is captured so the ad and score lines can be counted, and the finally
		// block restores it.
		Console.SetOut(log);
		try
		{
			for (int replay = 0; replay < 3; replay++)
			{
				ExampleHost.Wait(2f);
				GameControl ended = GameControl.inst;
				ExampleHost.Press("Replay");
				ExampleHost.Wait(1f);
				// Replay removes the ended game's control and builds a new one with its intro
				// tutorial showing, and only one bird exists.
				Assert.True(ended == null && GameControl.inst != null && GameControl.inst.introTutorialScreen.guiParent.activeSelf);
				Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(BirdControl)));
				ExampleHost.Press("Tap");
			}
		}
		finally
		{
			Console.SetOut(console);
		}
		string[] lines = log.ToString().Split('\n');
		// Three replays show one interstitial, and each of the three games logs its end score
		// once.
		Assert.Single(lines, line => line.Contains("interstitial shown"));
		Assert.Equal(3, Array.FindAll(lines, line => line.Contains("End Score")).Length);	// each game ends once
	}

	[Fact]
	public void HomeReturnsToTheMenu()
	{
		StartGame("Tap");
		ExampleHost.Wait(2f);
		ExampleHost.Press("Home");
		ExampleHost.Wait(1f);
		Assert.True(MainMenu.inst.gameObject.activeSelf);
		// The game's control is gone, and the host's status line lists the main menu.
		Assert.True(GameControl.inst == null);
		Assert.Contains("menus MainMenu", ExampleHost.Status());
	}
}
