using UnityEngine;
using System;
using System.Collections.Generic;

public class CharacterObjectSwitch : MonoBehaviour {

	Dictionary<CharacterControl.Character, GameObject> characterObjects;

	//two reasons to switch off this feature:
	//not all objects have a character associated
	//this could lead to an empty character object at a given time
	//this bool must just be switched off manually
	public bool listenToCharacterChange = true;

	/// <summary>
	/// A child is matched when its name contains a character name. A second child matching the same
	/// character makes Dictionary.Add throw.
	/// </summary>
	void Awake () {

		characterObjects = new Dictionary<CharacterControl.Character, GameObject> ();

		//iterate through children
		foreach (Transform child in transform) {

			//check if child matches character
			foreach (CharacterControl.Character character in Enum.GetValues (typeof (CharacterControl.Character)) ) {
				if ( child.name.Contains (character.ToString () ) ) {
					characterObjects.Add (character, child.gameObject);
				}
			}
		}

		// Applies the saved character before subscribing, so the right child shows from the start.
		if (listenToCharacterChange) {
			EnableCharacter (CharacterControl.currentCharacter);
			CharacterControl.CharacterChangeEvent += EnableCharacter;
		}
	}

	/// <summary>
	/// Only mapped children are toggled, and unmatched children keep their state. A character with
	/// no child leaves every mapped child disabled.
	/// </summary>
	public void EnableCharacter (CharacterControl.Character character) {

		foreach (KeyValuePair<CharacterControl.Character, GameObject> charOb in characterObjects) {

			if (charOb.Key == character) {
				charOb.Value.SetActive (true);
			} else {
				charOb.Value.SetActive (false);
			}

		}
	}

}
