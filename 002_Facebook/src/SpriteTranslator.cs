using UnityEngine;
using System;
using System.Collections.Generic;

public class SpriteTranslator : MonoBehaviour {

	public static SpriteTranslator instance; //singleton

	[SerializeField]
	Sprite [] allSprites;

	Dictionary<string, Sprite> allSpriteDict;
	Dictionary<string, Sprite> currentSpriteDict;

	string defaultCharacter = "Bird"; //the xml sprite name

	/// <summary>
	/// For example, ("Parrot", 2) gives "spritemap-parrot_2".
	/// </summary>
	string GetSpriteKey (string character, int frame) {
		return ("spritemap-" + character + "_" + frame).ToLower ();
	}

	//unity functions
	void Awake () {

		//apply singleton pattern
		if(instance == null)
		{
			instance = this;

			allSpriteDict = new Dictionary<string, Sprite> ();
			currentSpriteDict = new Dictionary<string, Sprite> ();

			//get all of the sprites from all the characters from the array
			foreach (Sprite sprite in allSprites) {
				allSpriteDict.Add (sprite.name.ToLower (), sprite);
				currentSpriteDict.Add (sprite.name.ToLower (), null);
			}

			CharacterControl.CharacterChangeEvent += SetCurrentSprites;

			SetCurrentSprites (CharacterControl.currentCharacter);
		}
		else
		{
			Destroy(gameObject);
		}
	}

	void OnDestroy () {
		CharacterControl.CharacterChangeEvent -= SetCurrentSprites;
	}

	/// <summary>
	/// Copies the chosen character's frames onto the Bird keys, so callers always ask by Bird
	/// names. A frame is found only if it enumerates after the previous frame.
	/// </summary>
	void SetCurrentSprites (CharacterControl.Character character) {

		int index = 0;

		//set the needed character sprites in the dictionary
		foreach (KeyValuePair<string, Sprite> spriteValue in allSpriteDict) {
			if (spriteValue.Key == GetSpriteKey (character.ToString (), index)) {
				currentSpriteDict[GetSpriteKey(defaultCharacter, index)] = spriteValue.Value;
				index++;
			}
		}
	}

	//API call from other scripts
	public Sprite GetSprite (string spriteKey) {
		return currentSpriteDict [spriteKey.ToLower ()];
	}

}
