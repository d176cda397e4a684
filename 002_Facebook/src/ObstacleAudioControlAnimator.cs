/*
 * Reports progress within the current loop of layer 0; for example, normalizedTime 2.3 gives 0.3.
 */
using UnityEngine;

public class ObstacleAudioControlAnimator : ObstacleAudioControlBase {

	public Animator obstacleAnimator;

	protected override float GetObstaclePlaybackTime ()
	{
		AnimatorStateInfo info = obstacleAnimator.GetCurrentAnimatorStateInfo (0);

		return info.normalizedTime % 1;
	}

}
