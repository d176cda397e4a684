/*
 * Eases Time.timeScale toward slowTimeScale while the slow-down area is held, and back toward 1 on
 * release or when the bird dies, reporting each eased value through SpeedChangedEvent.
 */
using UnityEngine;

public class SpeedControl : MonoBehaviour {

	public static SpeedControl inst;

	public GameInput gameInput;
	public float slowTimeScale = 0.5f;
	public float easeTime = 0.25f;

	public event System.Action<float> SpeedChangedEvent;

	private float speed = 1f;
	private float targetSpeed = 1f;
	private float lastRealTime;

	void Awake()
	{
		inst = this;
	}

	void Start()
	{
		gameInput.TouchedSlowDownEvent += SlowDown;
		gameInput.LiftedSlowDownEvent += SpeedUp;
		BirdControl.inst.DiedEvent += SpeedUp;
		lastRealTime = Time.realtimeSinceStartup;
	}

	void SlowDown()
	{
		targetSpeed = 0f;
	}

	void SpeedUp()
	{
		targetSpeed = 1f;
	}

	// real time: the time scale is what changes
	void Update()
	{
		float realDeltaTime = Time.realtimeSinceStartup - lastRealTime;
		lastRealTime = Time.realtimeSinceStartup;

		if(speed == targetSpeed) return;

		// speed runs from 0 to 1 and moves 1/easeTime per real second, so with 0.25 a full change
		// takes a quarter second.
		speed = Mathf.MoveTowards(speed, targetSpeed, realDeltaTime / easeTime);
		// speed 0 maps to slowTimeScale and speed 1 to normal time. With a slowTimeScale of 0.5, a
		// speed of 0.5 gives 0.75.
		Time.timeScale = Mathf.Lerp(slowTimeScale, 1f, speed);

		if(SpeedChangedEvent != null) SpeedChangedEvent(speed);
	}

	void OnDestroy()
	{
		// Restores normal time so that slow motion does not outlive this component.
		Time.timeScale = 1f;
	}
}
