/*
 * Deactivates the object lifespan seconds after each enable. Disabling cancels the timer, so
 * re-enabling restarts it.
 */
using UnityEngine;
using System.Collections;

public class ObjectLifespanOnEnable : MonoBehaviour {

	public float lifespan;

	void OnEnable () {
		StartCoroutine ("Lifespan");
	}

	void OnDisable () {
		StopCoroutine ("Lifespan");
	}

	IEnumerator Lifespan () {

		yield return new WaitForSeconds (lifespan);
		gameObject.SetActive (false);
	}

}
