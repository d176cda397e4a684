/*
 * A routed button; selectedObject marks it chosen, and Hide deactivates it.
 */
using UnityEngine;

public class SlowDownButton : ButtonIDRouter {

	public GameObject selectedObject;

	public void Select(bool select)
	{
		selectedObject.SetActive(select);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
