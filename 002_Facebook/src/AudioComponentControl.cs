/*
 * Mutes or restores a sibling AudioSource to follow the global audio setting, keeping the
 * inspector volume as the level to restore.
 */
using UnityEngine;

public class AudioComponentControl : MonoBehaviour {

	public enum AudioType {
		sfx,
		music
	}
	public AudioType audioType;

	AudioSource audio;
	float manuallySetVolume;

	void Awake () {

		audio = gameObject.GetComponent <AudioSource> ();

		// Without an AudioSource the component removes itself, so it never subscribes.
		if (audio == null) {
			Destroy (this);
			return;
		}

		manuallySetVolume = audio.volume;

		AudioSettingChangedListener (AudioControl.currentAudioSetting);
		AudioControl.AudioSettingChangedEvent += AudioSettingChangedListener;
	}

	void AudioSettingChangedListener (AudioControl.AudioSetting audioSetting) {

		if (audio == null) {
			return;
		}

		// Music is silent under off and justFX; effects are silent only under off.
		if (audioType == AudioType.music) {
			if (audioSetting == AudioControl.AudioSetting.off || audioSetting == AudioControl.AudioSetting.justFX)
				audio.volume = 0f;
			else
				audio.volume = manuallySetVolume;
		}

		if (audioType == AudioType.sfx) {
			if (audioSetting == AudioControl.AudioSetting.off)
				audio.volume = 0f;
			else
				audio.volume = manuallySetVolume;
		}
	}

	void OnDestroy () {
		AudioControl.AudioSettingChangedEvent -= AudioSettingChangedListener;
	}
}
