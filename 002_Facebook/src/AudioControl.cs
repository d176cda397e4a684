/*
 * Stores the audio mode as an int pref and cycles it through on, justFX and off, then back to on,
 * notifying listeners with the new mode.
 */
using UnityEngine;
using System;

public static class AudioControl {

	public enum AudioSetting { on, justFX, off }

	static string audioPrefName = "AudioSetting";

	/// <summary>
	/// An unset pref reads as 0, which is on.
	/// </summary>
	public static AudioSetting currentAudioSetting {
		get {
			return (AudioSetting)PlayerPrefs.GetInt (audioPrefName);
		}
	}

	static int totalAudioSettings {
		get {
			return Enum.GetNames (typeof (AudioSetting)).Length;
		}
	}

	public static event Action<AudioSetting> AudioSettingChangedEvent;

	public static void ToggleAudio () {
		int nextAudioIndex = PlayerPrefs.GetInt (audioPrefName);

		nextAudioIndex++;
		if (nextAudioIndex >= totalAudioSettings) {
			nextAudioIndex = 0;
		}

		PlayerPrefs.SetInt (audioPrefName, nextAudioIndex);

		if (AudioSettingChangedEvent != null) {
			AudioSettingChangedEvent (currentAudioSetting);
		}
	}
}
