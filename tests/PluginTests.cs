/*
 * Exercises plugin-backed features (store purchases, Facebook scores and GAF-driven obstacle
 * audio) on the bare Host, creating objects inside Host.Build and stepping time with Host.Frame.
 * Each test calls Fresh first so that host, Facebook and billing state do not carry over from
 * earlier tests.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PluginTests
{
	static void Fresh()
	{
		Host.Reset();
		FacebookManager.ResetForTests();
		// With billing set not to pay, a purchase in these tests ends cancelled.
		GoogleIAB.PayForTests(false);
	}

	[Fact]
	public void ShopPurchaseEndsUnpaid()
	{
		Fresh();
		PurchaseControl store = null;
		Host.Build(() =>
		{
			store = new GameObject("Store").AddComponent<PurchaseControl>();
			store.androidSKUs = CurrencyControl.currencyPurchaseIds;
		});
		Host.Frame(0.1f);
		// Currency is read before the purchase and CurrencyPurchased is hooked to success, so an
		// unpaid purchase must leave the total unchanged while the cancel event fires once.
		int paid = 0, cancelled = 0, currency = CurrencyControl.totalCurrencyCollected;
		store.PurchaseSucceededEvent += id => paid++;
		store.PurchaseSucceededEvent += CurrencyControl.CurrencyPurchased;
		store.PurchaseCancelledEvent += () => cancelled++;

		store.PurchaseProduct(CurrencyControl.currencyPurchaseIds[0]);

		Assert.Equal(0, paid);
		Assert.Equal(1, cancelled);
		Assert.Equal(currency, CurrencyControl.totalCurrencyCollected);
	}

	[Fact]
	public void SavedScoreIsPostedAndShownAfterLogin()
	{
		Fresh();
		// The friend's 12 beats the player's saved 7, so after login, saving and a refresh the
		// board holds both entries and the player ranks second.
		FacebookManager.AddScoreForTests("2", "Friend", 12);
		FBControl.Login();
		ScoreControl.ResetCurrentScore();
		ScoreControl.IncrementScore(7);

		ScoreControl.SaveScore();
		FBControl.RequestUpdatedLeaderboard();

		List<LeaderboardEntry> board = FBControl.leaderboard;
		Assert.Equal(2, board.Count);
		LeaderboardEntry own = board.Find(e => e.Id == FBControl.userId);
		Assert.Equal(7, own.Score);
		Assert.Equal(2, own.RankLoc);
	}

	[Fact]
	public void GafObstacleSoundPlaysOncePerLoopInTimeWithFrames()
	{
		Fresh();
		AudioSource sound = null;
		Transform part = null;
		Host.Build(() =>
		{
			GameObject obstacle = new GameObject("Obstacle");
			GAFMovieClip clip = obstacle.AddComponent<GAFMovieClip>();
			// Ten frames at 10 fps make a one-second loop; each state's Tx steps by 100, which
			// appears as one unit of the part's local x.
			clip.fps = 10;
			clip.framesCount = 10;
			clip.states = new GAFState[10];
			for (int f = 0; f < 10; f++)
			{
				clip.states[f] = new GAFState();
				clip.states[f].Tx = 100 * f;
			}
			// The child with a MeshRenderer and GAFTransform is the part whose local x the test
			// samples.
			part = new GameObject("saw_0").transform;
			part.parent = obstacle.transform;
			part.gameObject.AddComponent<MeshRenderer>();
			part.gameObject.AddComponent<GAFTransform>();
			sound = obstacle.AddComponent<AudioSource>();
			sound.clip = new AudioClip("saw", 0.2f);
			ObstacleAudioControlGAF control = obstacle.AddComponent<ObstacleAudioControlGAF>();
			control.clip = clip;
			control.normalizedTimePlay = 5;
		});

		// Each of the 34 steps lasts 0.05 s, so sample i is taken at (i+1)*0.05 s, for example
		// index 12 at 0.65 s, covering 1.7 s in all.
		bool[] playing = new bool[34];
		float[] x = new float[34];
		for (int i = 0; i < playing.Length; i++)
		{
			Host.Frame(0.05f);
			playing[i] = sound.isPlaying;
			x[i] = part.localPosition.x;
		}

		// 10 fps: the part moves one unit a frame; frame 6 (past normalizedTimePlay 5) starts at 0.5 s and 1.5 s,
		// when the 0.2 s sound plays, once per loop
		Assert.False(playing[6]);	// 0.35 s
		Assert.Equal(3f, x[6], 3);
		Assert.True(playing[12]);	// 0.65 s
		Assert.Equal(6f, x[12], 3);
		Assert.False(playing[18]);	// 0.95 s
		Assert.False(playing[24]);	// 1.25 s
		Assert.True(playing[32]);	// 1.65 s
	}
}
