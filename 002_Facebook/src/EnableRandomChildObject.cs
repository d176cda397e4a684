using UnityEngine;
using System.Collections.Generic;

public class EnableRandomChildObject : MonoBehaviour {

	void Awake () {
		EnableRandomChild ();
	}

	public void EnableRandomChild () {

		List<Transform> children = new List<Transform> ();

		//populate child list
		foreach (Transform child in transform) {
			children.Add (child);
		}

		// The int overload excludes the max, so the index is in 0..Count-1. Exactly one child ends
		// up active, and none if there are no children.
		int randomIndex = Random.Range (0, children.Count);

		int i = 0;

		//enable the child at the random index
		//disables all others
		foreach (Transform child in children) {
			if (i == randomIndex)
				child.gameObject.SetActive (true);
			else
				child.gameObject.SetActive (false);

			i++;
		}
	}

}
