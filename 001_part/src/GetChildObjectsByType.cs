/*
 * Collects ButtonUI or ButtonIDRouter components from a GameObject and its children into typed
 * arrays, casting each Component that GetComponentsInChildren returns. The result is an empty
 * array, not null, when none exist.
 */
using UnityEngine;


public static class GetChildObjectsByType
{

	public static ButtonUI[] GetButtonUIs(GameObject go)
	{
		Component[] comps = go.GetComponentsInChildren(typeof(ButtonUI));
		ButtonUI[] btns = new ButtonUI[comps.Length];

		for(int i = 0; i < comps.Length; i++)
		{
			btns[i] = (ButtonUI)comps[i];
		}
		return btns;
	}

	public static ButtonIDRouter[] GetButtonIDRouters(GameObject go)
	{
		Component[] comps = go.GetComponentsInChildren(typeof(ButtonIDRouter));
		ButtonIDRouter[] btns = new ButtonIDRouter[comps.Length];
		
		for(int i = 0; i < comps.Length; i++)
		{
			btns[i] = (ButtonIDRouter)comps[i];
		}
		return btns;
	}

}
