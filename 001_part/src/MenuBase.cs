/*
 * Base for menus in which Display and Hide wrap abstract hooks. Hide raises HideEvent before
 * HideMenu, and MenuComplete raises CompleteEvent and then hides, so the two events fire in that
 * order.
 */
using UnityEngine;

public abstract class MenuBase : MonoBehaviour
{
	public event System.Action HideEvent;
	public event System.Action CompleteEvent;
	
	protected abstract void DisplayMenu();
	protected abstract void HideMenu();
	
	public void Display()
	{
		DisplayMenu();
	}
	
	public void Hide()
	{
		if( HideEvent != null )
			HideEvent();
		
		HideMenu();
	}
	
	public void MenuComplete()
	{
		if( CompleteEvent != null )
			CompleteEvent();
		
		Hide();
	}
	
	public virtual void StopFunctionality() {}
	
	public virtual void StartFunctionality() {}
	
	public virtual void MenuElementInteraction( int menuElementID ) {}
}
