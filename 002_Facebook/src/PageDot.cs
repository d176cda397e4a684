/*
 * Toggles a page dot between its on and off renderers, so exactly one is visible.
 */
using UnityEngine;

public class PageDot : MonoBehaviour {
	public Renderer	dotOn;
	public Renderer	dotOff;
	
	public void On( bool on )
	{
		dotOn.enabled 	= on;
		dotOff.enabled 	= !on;
	}
}
