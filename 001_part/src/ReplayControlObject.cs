/*
 * Records one object's motion for replay and plays it back along smoothed curves. While recording,
 * Update samples position, rotation and, when a Rigidbody is set, velocity and angular velocity
 * about every recordFrequency seconds. It also asks listeners for extra float channels through
 * FloatVariablesRequestEvent. StartRewinding turns these samples into curves on CurveAnimations,
 * which rewinding and playing then follow. State changes arrive from ReplayControl's events,
 * subscribed in Start, so ReplayControl.inst must exist by then.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReplayControlObject : MonoBehaviour {

	public Transform replayTransform;
	public Rigidbody replayRigidbody;
	/// <summary>
	/// Found on the same GameObject in Awake; rewinding, playing and resuming a recording all read
	/// curves from it.
	/// </summary>
	CurveAnimations curveAnimations;
	public float curveSmoothWeight;
	
	public event System.Action FloatVariablesRequestEvent;

	ReplayState replayState;
	/// <summary>
	/// Seconds between samples: sample n is due once replayTimer reaches n times this value.
	/// </summary>
	public float recordFrequency = 0.2f;
	float replayTimer;
	float latestRecordedTime;
	List<float> recordTimes;

	public KeyframesVector3 posKeyframes;
	KeyframesQuaternion rotKeyframes;
	KeyframesVector3 velKeyframes;
	KeyframesVector3 angVelKeyframes;
	/// <summary>
	/// One list of float keyframes per channel ID, grown on demand by RecordFloatValue.
	/// </summary>
	List<List<Keyframe>> floatKeyframes;

	void Awake()
	{
		curveAnimations = GetComponent<CurveAnimations>();
	}

	void Start () 
	{
		Initialize();
		ReplayControl.inst.StopEvent += Stop;
		ReplayControl.inst.PlayEvent += StartPlaying;
		ReplayControl.inst.RecordEvent += StartRecording;
		ReplayControl.inst.RewindEvent += StartRewinding;
		ReplayControl.inst.ResetEvent += Reset;

	}

	void OnDestroy()
	{
		// Unsubscribing keeps ReplayControl from invoking handlers on a destroyed object.
		ReplayControl.inst.StopEvent -= Stop;
		ReplayControl.inst.PlayEvent -= StartPlaying;
		ReplayControl.inst.RecordEvent -= StartRecording;
		ReplayControl.inst.RewindEvent -= StartRewinding;
		ReplayControl.inst.ResetEvent -= Reset;
	}

	/// <summary>
	/// Resets the timer and replaces every sample list, discarding all recorded data;
	/// latestRecordedTime is left as it was.
	/// </summary>
	void Initialize()
	{
		replayTimer = 0;
		recordTimes = new List<float>();
		posKeyframes = new KeyframesVector3();
		rotKeyframes = new KeyframesQuaternion();
		velKeyframes = new KeyframesVector3();
		angVelKeyframes = new KeyframesVector3();
		floatKeyframes = new List<List<Keyframe>>();
	}
	
	void Update () 
	{
		if (replayState == ReplayState.rewinding)
		{
			RewindFrame();
		}

		if (replayState == ReplayState.recording)
		{
			replayTimer += Time.deltaTime;
			// Sampling is paced by sample count, not by time since the last sample. With
			// recordFrequency 0.2 and 3 samples, the next one is taken once the timer reaches 0.6.
			// A long frame still adds only one sample.
			if (replayTimer >= recordTimes.Count * recordFrequency)
			{
				AddKeyframes(replayTimer);
			}
		}

		if (replayState == ReplayState.playing)
		{
			PlayFrame();
		}
	}

	void SyncWithAnimationCurve()
	{
		// Pose comes from CurveAnimations, so play and rewind depend on the curves StartRewinding
		// builds.
		replayTransform.position = curveAnimations.GetPosition(replayTimer);
		replayTransform.rotation = curveAnimations.GetRotation(replayTimer);
	}

	/// <summary>
	/// Jumps the timer and transform to a stored sample; an index past the last sample leaves
	/// everything unchanged.
	/// </summary>
	void SnapToKeyframe(int keyframe)
	{

		if (keyframe < recordTimes.Count)
		{
			replayTimer = recordTimes[keyframe];
			replayTransform.position = posKeyframes.GetKeyframeValue(keyframe);
			replayTransform.rotation = rotKeyframes.GetKeyframeValue(keyframe);
		}
	}


	void RewindFrame()
	{
		replayTimer -= Time.deltaTime;

		// At zero the object snaps to its first stored sample rather than the curve value, then
		// goes idle.
		if (replayTimer <= 0)
		{
			replayTimer = 0;
			SnapToKeyframe(0);
			Stop();
		}
		else
		{
			SyncWithAnimationCurve();
		}
	}

	/// <summary>
	/// There is no end check here: the timer keeps advancing until a Stop call, such as the one
	/// ReplayControl raises at the recorded end.
	/// </summary>
	void PlayFrame()
	{
		replayTimer += Time.deltaTime;
		SyncWithAnimationCurve();
	}

	/// <summary>
	/// Appends one sample at replayTimer to each list. Velocity lists only grow when a Rigidbody is
	/// assigned. The pose is read from this object's own transform, while playback writes to
	/// replayTransform.
	/// </summary>
	void AddKeyframes(float time)
	{

		recordTimes.Add(replayTimer);
		posKeyframes.AddKeyframe(transform.position, replayTimer);
		rotKeyframes.AddKeyframe(transform.rotation, replayTimer);
		
		if(replayRigidbody)
		{
			velKeyframes.AddKeyframe(replayRigidbody.velocity, replayTimer);
			angVelKeyframes.AddKeyframe(replayRigidbody.angularVelocity, replayTimer);
		}
	
		// A listener that calls RecordFloatValue here stores its value under the same replayTimer
		// as this sample.
		if (FloatVariablesRequestEvent != null)
		{
			FloatVariablesRequestEvent();
		}

	}

	/// <summary>
	/// Asking for channel 3 when two lists exist first adds lists 2 and 3: missingValues is 3 - 2 +
	/// 1 = 2.
	/// </summary>
	public void RecordFloatValue (int listID, float value)
	{
		if (listID > floatKeyframes.Count-1)
		{
			int missingValues = listID - floatKeyframes.Count + 1;
			for (int i = 0; i < missingValues; i++)
			{
				floatKeyframes.Add(new List<Keyframe>());
			}
		}
		floatKeyframes[listID].Add(new Keyframe(replayTimer, value));
	}

	/// <summary>
	/// Reads the float curve at replayTimer, so recorded data only comes back after StartRewinding
	/// has built the curves.
	/// </summary>
	public float EvaluateFloatValue (int listID)
	{
		return curveAnimations.GetFloatVariable(listID, replayTimer);
	}

	public ReplayState GetState()
	{
		return replayState;
	}

	public float GetReplayTimer()
	{
		return replayTimer;
	}


	public void Stop()
	{
		replayState = ReplayState.idle;
	}

	public void StartPlaying()
	{
	
		replayState = ReplayState.playing;
	}

	/// <summary>
	/// Resuming from mid-replay truncates the history. Samples later than replayTimer are dropped
	/// and recording continues from the current point. Starting from time zero clears everything.
	/// </summary>
	public void StartRecording()
	{
		latestRecordedTime = replayTimer;

		if (replayTimer <= 0)
		{
			Initialize();
		}

		posKeyframes.RemoveAllKeyframesOverTime(replayTimer);
		rotKeyframes.RemoveAllKeyframesOverTime(replayTimer);
		velKeyframes.RemoveAllKeyframesOverTime(replayTimer);
		angVelKeyframes.RemoveAllKeyframesOverTime(replayTimer);

		for (int i = 0; i < floatKeyframes.Count; i++)
		{
			// Iterating backwards keeps the remaining indices valid while RemoveAt shifts later
			// items down.
			for (int j = floatKeyframes[i].Count-1; j > -1; j--)
			{
				if(floatKeyframes[i][j].time > replayTimer)
				{
					floatKeyframes[i].RemoveAt(j);
				}
			}
		}

		for (int i = recordTimes.Count-1; i > -1; i--)
		{
			if(recordTimes[i] > replayTimer)
			{
				recordTimes.RemoveAt(i);
			}
		}

		// When samples survive, the object is put back at the curve pose for the current time
		// before recording resumes.
		if (recordTimes.Count > 0)
		{
			replayTransform.position = curveAnimations.GetPosition(replayTimer);
			replayTransform.rotation = curveAnimations.GetRotation(replayTimer);
		}
		
		if(replayRigidbody)
		{
			// A non-zero curve velocity means the object was moving at this moment, so physics is
			// switched back on to continue that motion.
			if(recordTimes.Count > 0 && curveAnimations.GetVelocity(replayTimer) != Vector3.zero)
			{
				replayRigidbody.isKinematic = false;
			}
			// Velocities are zeroed first and then restored from the curves when samples remain. A
			// resumed body thus carries its recorded motion, and one without history starts still.
			if(replayRigidbody.isKinematic == false)
			{
				replayRigidbody.angularVelocity = Vector3.zero;
				replayRigidbody.velocity = Vector3.zero;
			}
			if (recordTimes.Count > 0 && replayRigidbody.isKinematic == false)
			{
				replayRigidbody.velocity = curveAnimations.GetVelocity(replayTimer);
				replayRigidbody.angularVelocity = curveAnimations.GetAngularVelocity(replayTimer);
			}			
		}

		if (replayRigidbody != null)
		{
		replayRigidbody.WakeUp();
		}
		// The first sample of the new segment is taken immediately, at the branch point.
		AddKeyframes(replayTimer);
		replayState = ReplayState.recording;
	}

	public void StartRewinding()
	{
		// Nothing happens at time zero, since there is no history to rewind.
		if (replayTimer > 0)
		{

			if (replayRigidbody != null)
			{
				// A kinematic body is not moved by physics, so the curves alone drive it during
				// rewind and play.
				replayRigidbody.isKinematic = true;
			}

			// A closing sample at the current time makes the curves end exactly where the object
			// is now.
			AddKeyframes(replayTimer);
			latestRecordedTime = recordTimes[recordTimes.Count-1];
			

			curveAnimations.CreatePositionCurves(posKeyframes.GetKeyframes(0), posKeyframes.GetKeyframes(1), posKeyframes.GetKeyframes(2), curveSmoothWeight);
			curveAnimations.CreateRotationCurves(rotKeyframes.GetKeyframes(0), rotKeyframes.GetKeyframes(1), rotKeyframes.GetKeyframes(2), rotKeyframes.GetKeyframes(3), curveSmoothWeight);
			curveAnimations.CreateVelocityCurves(velKeyframes.GetKeyframes(0), velKeyframes.GetKeyframes(1), velKeyframes.GetKeyframes(2), curveSmoothWeight);
			curveAnimations.CreateAngularVelocityCurves(angVelKeyframes.GetKeyframes(0), angVelKeyframes.GetKeyframes(1), angVelKeyframes.GetKeyframes(2), curveSmoothWeight);

			for (int i = 0; i < floatKeyframes.Count; i++)
			{
				// Float channels are built with a smoothing weight of 0 rather than
				// curveSmoothWeight.
				curveAnimations.CreateFloatVariablesCurves(i, floatKeyframes[i].ToArray(), 0);
			}
			
			replayState = ReplayState.rewinding;
		}
	}
	
	/// <summary>
	/// Snaps to the first sample before Initialize clears the lists, since SnapToKeyframe needs
	/// them; replayState is not changed here.
	/// </summary>
	public void Reset()
	{
		Debug.Log("YO! " + recordTimes.Count);
		SnapToKeyframe(0);
		Initialize();

		latestRecordedTime = 0;
	}
}
