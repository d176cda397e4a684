/*
 * Keeps which characters are unlocked, their currency costs and the selected character in secure
 * prefs. Initialize must run before the availability lookups. It loads a comma-separated list of
 * booleans, or starts with only the first character unlocked. UnlockCharacter spends currency and
 * saves the list; ChangeCharacter stores the choice and informs CharacterChangeEvent listeners.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class CharacterControl {

	public enum Character {
		Bird,
		Chicken,
		Parrot,
		Fish,
		Penguin,
		Pelican,
		Sheep,
		Pig,
		Dog,
		Dragon,
		FlyingMan,
		Airplane
	}

	const string unlockedCharactersPref = "UnlockedCharacters";

	/// <summary>
	/// Rebuilt on each access. Costs map to characters by enum order, so Bird costs 0 and Airplane
	/// costs 4000.
	/// </summary>
	static Dictionary<Character, int> characterUnlockGoals {
		get {
			Dictionary<Character, int> goalsByCharacter = new Dictionary<Character, int>();

			int[] unlockGoals = new int[12] {0, 100, 200, 300, 400, 600, 900, 1300, 1800, 2400, 3000, 4000};

			for (int i = 0; i < unlockGoals.Length; i++) {
				goalsByCharacter.Add ((Character)i, unlockGoals[i]);
			}

			return goalsByCharacter;
		}
	}

	static Dictionary<Character, bool> characterAvailability;

	public static Action<Character> CharacterChangeEvent;

	public static void Initialize () {

		string characterAvailabilityPref = PlayerPrefsSecure .GetString (unlockedCharactersPref);

		// With no saved list yet, only index 0, Bird, is unlocked.
		if (string.IsNullOrEmpty (characterAvailabilityPref)) {
			characterAvailability = new Dictionary<Character, bool> ();
			int characterCount = Enum.GetNames (typeof(Character)).Length;
			for (int i = 0; i < characterCount; i++) {
				characterAvailability.Add ((Character)i, i == 0);
			}
		} else {
			characterAvailability = DeserializeCharacterString (characterAvailabilityPref);
		}
	}

	static Dictionary<Character, bool> DeserializeCharacterString (string characterString) {

		//turns the pref into an array
		string[] charString = characterString.Split (',');

		//initialize an array for each character
		bool[] charBools = new bool[Enum.GetValues (typeof(Character)).Length];

		// A stored list shorter than the enum leaves the remaining characters false, that is,
		// locked.
		for (int i = 0; i < charString .Length; i++) {
			charBools [i] = Convert.ToBoolean (charString [i]);
		}

		Dictionary<Character, bool> finalList = new Dictionary<Character, bool> ();

		for (int i=0; i<charBools.Length; i++) {
			finalList.Add ((Character)i, charBools [i]);
		}

		return finalList;
	}

	static void SaveCharacterAvailability () {

		string finalPref = string.Empty;

		foreach (KeyValuePair<Character, bool> charVal in characterAvailability) {
			// bool.ToString writes True or False, which Convert.ToBoolean reads back.
			finalPref = finalPref + charVal.Value + ",";
		}

		//get rid of last ',' to prevent empty value bugs
		finalPref = finalPref.Remove (finalPref.Length - 1);

		PlayerPrefsSecure.SetString (unlockedCharactersPref, finalPref);
	}

	public static Character currentCharacter {
		get {
			return (Character)PlayerPrefsSecure.GetInt ("SelectedCharacter");
		}
	}

	public static void ChangeCharacter (Character toCharacter) {

		PlayerPrefsSecure.SetInt ("SelectedCharacter", (int)toCharacter);

		//inform listeners
		if (CharacterChangeEvent != null)
			CharacterChangeEvent (toCharacter);
	}

	public static int GetCharacterUnlockGoal (Character character) {
		return characterUnlockGoals [character];
	}

	public static bool IsCharacterUnlocked (Character character) {
		return characterAvailability [character];
	}

	public static bool UnlockCharacter (Character character) {

		// Example: with 250 collected, Parrot (cost 200) unlocks and leaves 50; with 150
		// collected, nothing changes and false is returned.
		if (CurrencyControl.totalCurrencyCollected >= characterUnlockGoals [character]) {
			//track the expenses
			CurrencyControl.IncrementCurrency (-characterUnlockGoals [character]);
			//allow the player to play with them
			characterAvailability [character] = true;
			SaveCharacterAvailability ();
			return true;
		} else {
			return false;
		}

	}
}
