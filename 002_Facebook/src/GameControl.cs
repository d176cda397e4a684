/*
 * Runs one round of the game. It stays disabled until the intro tutorial reports tap or hold; it
 * then enables the obstacles, hat and bird, and scrolls them left every frame, wrapping each one
 * to the back once it passes recycleX. Bird events drive scoring and death. On death it stops,
 * saves score and currency, and shows the game-over menu after gameOverDelay, whose buttons raise
 * ReplayGameEvent or ReturnHomeEvent for listeners. inst points at the most recently awakened
 * instance.
 */
using UnityEngine;

public class GameControl : MonoBehaviour {

	public static GameControl inst;

	public IntroTutorialScreen introTutorialScreen;
	public BirdControl birdControl;
	public GUIPopup gameOverMenu;
	public OtherScore otherScore;

	public IndividualObstacle[] obstacles;
	public CurrencyCollectable currencyCollectable;
	public HatCollectable hatCollectable;
	public int hatEveryRounds = 2;

	public DifficultyData difficultyData;
	public float speed = 250f;
	public float obstacleSpacing = 380f;
	public float recycleX = -420f;
	public Vector2 gapHeightLimits = new Vector2(-100f, 100f);
	public float gameOverDelay = 0.5f;

	public event System.Action ReturnHomeEvent;
	public event System.Action ReplayGameEvent;

	// the world waits for the tutorial
	void Awake()
	{
		inst = this;
		// Update does not run until StartGame enables the component.
		enabled = false;
		gameOverMenu.InstantHide();

		introTutorialScreen.TapPressedEvent += TapChosen;
		introTutorialScreen.HoldPressedEvent += HoldChosen;
		birdControl.PassedObstacleEvent += PassedObstacle;
		birdControl.DiedEvent += Died;
	}

	void TapChosen()
	{
		StartGame(BirdControl.ControlMethod.tap);
	}

	void HoldChosen()
	{
		StartGame(BirdControl.ControlMethod.hold);
	}

	// one game: the tutorial's choice is taken once
	void StartGame(BirdControl.ControlMethod controlMethod)
	{
		// Unsubscribes so that a second tutorial press cannot start the game again.
		introTutorialScreen.TapPressedEvent -= TapChosen;
		introTutorialScreen.HoldPressedEvent -= HoldChosen;

		birdControl.SetControlMethod(controlMethod);
		introTutorialScreen.Hide();
		ScoreControl.ResetCurrentScore();

		foreach(IndividualObstacle obstacle in obstacles)
		{
			obstacle.Enable(true);
		}
		hatCollectable.DisplayHat();

		birdControl.Enable(true);
		enabled = true;
	}

	// obstacles, currency and the hat come on toward the bird, and go round again once past it
	void Update()
	{
		// Difficulty adds to the base speed. For example, 250 + 30 at 60 fps gives 280/60 ≈ 4.67
		// units per frame.
		float step = (speed + difficultyData.currentDifficultyValue) * Time.deltaTime;
		// The length of the whole lineup: with 4 obstacles spaced 380 apart it is 1520. A wrapped
		// object therefore lands one lineup behind and keeps the spacing.
		float round = obstacleSpacing * obstacles.Length;

		foreach(IndividualObstacle obstacle in obstacles)
		{
			if(MoveOn(obstacle.transform, step, round))
			{
				// Only the gap height is re-rolled within gapHeightLimits; x keeps its wrapped
				// value.
				obstacle.transform.localPosition = new Vector3(obstacle.transform.localPosition.x, Random.Range(gapHeightLimits.x, gapHeightLimits.y), 0f);
			}
		}

		if(MoveOn(currencyCollectable.transform, step, round)) currencyCollectable.Spawn(currencyCollectable.transform.position.x);

		// The hat's loop is hatEveryRounds lineups long (3040 with 2 and the example above), so it
		// comes back less often than the obstacles.
		if(MoveOn(hatCollectable.transform, step, round * hatEveryRounds)) hatCollectable.DisplayHat();
	}

	bool MoveOn(Transform t, float step, float round)
	{
		// Returns true only when this step carried the object past recycleX. In that case it jumps
		// right by round: at -425 with round 1520, it moves to 1095.
		t.localPosition += Vector3.left * step;

		if(t.localPosition.x > recycleX) return false;

		t.localPosition += Vector3.right * round;
		return true;
	}

	void PassedObstacle()
	{
		ScoreControl.IncrementScore();
		difficultyData.EventOccured();

		// The previous photo is cleared on every pass, and a new one is shown only when the
		// leaderboard is loaded and a score matches.
		otherScore.Hide();
		if(FBControl.leaderboard != null)
		{
			Texture2D photo = FBControl.GetPhotoForMatchingScore(ScoreControl.currentScore);
			if(photo != null) otherScore.Display(photo);
		}
	}

	void Died()
	{
		// Stops scrolling and bird input before saving, so nothing changes after death.
		enabled = false;
		birdControl.Enable(false);

		ScoreControl.SaveScore();
		CurrencyControl.StoreCurrency();

		// Called by method name, so renaming ShowGameOver would stop the menu from appearing.
		Invoke("ShowGameOver", gameOverDelay);
	}

	void ShowGameOver()
	{
		gameOverMenu.Display();
	}

	#region button callbacks
	public void ReplayPressed()
	{
		gameOverMenu.Hide();
		if(ReplayGameEvent != null) ReplayGameEvent();
	}

	public void HomePressed()
	{
		gameOverMenu.Hide();
		if(ReturnHomeEvent != null) ReturnHomeEvent();
	}
	#endregion

	// gone at once: the next game may load in this frame
	public void DestroyGame()
	{
		gameObject.SetActive(false);
		Destroy(gameObject);
	}
}
