/*
 * Keeps the first instance alive across scene loads and destroys any later duplicates.
 */
using UnityEngine;

public class GameMusic : MonoBehaviour {

	public static GameMusic instance;

	void Awake () {
		//apply singleton pattern
		if(instance == null)
		{
			instance = this;
			DontDestroyOnLoad(this);
		}
		else
		{
			Destroy(gameObject);
		}
	}
}
