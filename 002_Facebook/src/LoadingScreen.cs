/*
 * A loading overlay kept across scene loads, shown or hidden by toggling its renderer.
 */
using UnityEngine;

public class LoadingScreen : MenuBase
{
	public static LoadingScreen inst;

	void Awake()
	{
		inst = this;
		DontDestroyOnLoad( gameObject );
	}

	protected override void DisplayMenu()
	{
		renderer.enabled = true;
	}

	protected override void HideMenu()
	{
		renderer.enabled = false;
	}
}
