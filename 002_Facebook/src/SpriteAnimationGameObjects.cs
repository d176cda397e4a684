/*
 * Cycles through spriteFrames for as long as the object is enabled. Each frame is shown alone for
 * its manualFrameTimes entry, and the matching clip from audioClips plays when it isn't null.
 */
using UnityEngine;
using System.Collections;

public class SpriteAnimationGameObjects : MonoBehaviour {

	public GameObject[] spriteFrames;
	public float[] manualFrameTimes;
	public AudioClip[] audioClips;

	void OnEnable () {
		StartCoroutine ("AnimateCoroutine");
	}

	void OnDisable () {
		StopCoroutine ("AnimateCoroutine");
	}

	IEnumerator AnimateCoroutine () {

		while (true) {
			// All three arrays are read by the same index, so the other two need at least as many
			// entries as spriteFrames.
			for (int i=0; i<spriteFrames.Length; i++) {
				SetActiveFrame (i);

				if (audioClips [i] != null) {
					audio.clip = audioClips [i];
					audio.Play ();
				}

				yield return new WaitForSeconds (manualFrameTimes [i]);
			}
		}
	}

	void SetActiveFrame (int frame) {
		for (int i=0; i<spriteFrames.Length; i++) {
			if (i == frame)
				spriteFrames [i].SetActive (true);
			else
				spriteFrames [i].SetActive (false);
		}
	}
}
