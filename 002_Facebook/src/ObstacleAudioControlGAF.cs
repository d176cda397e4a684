/*
 * Uses the clip's frame number as playback time, so normalizedTimePlay counts frames.
 */
using UnityEngine;

public class ObstacleAudioControlGAF : ObstacleAudioControlBase {

	public GAFMovieClip clip;

	protected override float GetObstaclePlaybackTime ()
	{
		return (float)clip.getCurrentFrameNumber ();
	}

}
