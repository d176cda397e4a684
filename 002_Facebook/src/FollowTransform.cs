/*
 * After each frame's Updates, places this object at the target's world position.
 */
using UnityEngine;

public class FollowTransform : MonoBehaviour {

	public Transform target;

	void LateUpdate()
	{
		transform.position = target.position;
	}
}
