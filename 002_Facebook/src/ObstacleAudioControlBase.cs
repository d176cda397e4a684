/*
 * Plays the AudioSource once per loop. When playback time passes normalizedTimePlay it plays, then
 * rearms only after the time falls below the previous frame's, which marks a restart.
 */
using UnityEngine;

public abstract class ObstacleAudioControlBase : MonoBehaviour {

	bool hasLooped = true;

	AudioSource audio;

	public float normalizedTimePlay;

	float lastFrameTime;

	protected abstract float GetObstaclePlaybackTime ();

	protected void Awake () {
		audio = gameObject.GetComponent <AudioSource> ();
	}

	protected void Update () {
		EvaluatePlayAudio (GetObstaclePlaybackTime ());
	}

	protected void EvaluatePlayAudio (float playbackTime) {

		if (hasLooped) {
			if (playbackTime > normalizedTimePlay) {
				audio.Play ();
				hasLooped = false;
			}
		} else {
			if (playbackTime < lastFrameTime) {
				hasLooped = true;
			}
		}

		lastFrameTime = playbackTime;
	}
}
