/*
 * Central replay clock, reachable through the static inst set in Awake. It switches between idle,
 * recording, playing and rewinding, and broadcasts each change as an event for listeners such as
 * ReplayControlObject. Update moves replayTimer forward while recording or playing and backward
 * while rewinding. It calls Stop itself when a rewind reaches zero or playback catches up with
 * latestRecordedTime.
 */
using UnityEngine;

public class ReplayControl : MonoBehaviour 
{
	public static ReplayControl inst;

	public event System.Action StopEvent;
	public event System.Action RecordEvent;
	public event System.Action PlayEvent;
	public event System.Action RewindEvent;
	public event System.Action RewoundToStartEvent;
	public event System.Action ResetEvent;

	ReplayState replayState;
	float replayTimer;
	float latestRecordedTime;

	void Awake()
	{
		inst = this;
		replayState = ReplayState.idle;
	}

	void Update () {

		if (replayState == ReplayState.rewinding)
		{
			replayTimer -= Time.deltaTime * Time.timeScale;
			
			if (replayTimer <= 0)
			{
				replayTimer = 0;
				Stop();
			}
			
		}
		
		if (replayState == ReplayState.recording || replayState == ReplayState.playing)
		{
			replayTimer += Time.deltaTime * Time.timeScale;
			
			if(replayTimer > latestRecordedTime)
			{
				latestRecordedTime = replayTimer;
			}
			
			// While playing, the max update above makes latestRecordedTime equal to replayTimer
			// once it passes the end, so this check stops playback right there.
			if(replayState == ReplayState.playing && replayTimer >= latestRecordedTime)
			{
				replayTimer = latestRecordedTime;
				Stop();
			}
		}
	}

	public void Record()
	{
		replayState = ReplayState.recording;

		if (RecordEvent != null)
		{
			RecordEvent();
		}
	}

	public void Stop()
	{
		replayState = ReplayState.idle;

		if (StopEvent != null)
		{
			StopEvent();
		}
	}

	public void Rewind()
	{
		replayState = ReplayState.rewinding;

		if (RewindEvent != null)
		{
			RewindEvent();
		}
	}

	public void Play()
	{
		replayState = ReplayState.playing;

		if (PlayEvent != null)
		{
			PlayEvent();
		}
	}

	/// <summary>
	/// Clears the timer and fires StopEvent through Stop, then ResetEvent; listeners see the two
	/// events in that order.
	/// </summary>
	public void Reset()
	{
		replayState = ReplayState.idle;
		replayTimer = 0;
		Stop();
		
		if (ResetEvent != null)
		{
			ResetEvent();
		}
	}

	public float GetReplayTime()
	{
		return replayTimer;
	}

	public ReplayState GetState()
	{
		return replayState;
	}
}
