/*
 * Forwards a stored integer id to a MenuBase's MenuElementInteraction.
 * ButtonUI.AddButtonMenuMessageID makes this component the invoke target, with PassIDToMenu as the
 * method.
 */
using UnityEngine;

public class ButtonIDRouter : MonoBehaviour
{
	public int 		id;
	
	public MenuBase menuMessageRecipient;
	
	public void PassIDToMenu()
	{
		if( menuMessageRecipient == null )
		{
			Debug.LogWarning( "Menu message recipient on " + gameObject.name + " is null" );
		}
		else
		{
			menuMessageRecipient.MenuElementInteraction( id );
		}
	}
	
	public void ButtonPressed()
	{
		PassIDToMenu();
	}
	
	public MenuBase GetRecipient()
	{
		return menuMessageRecipient;
	}
	
	public int GetID()
	{
		return id;
	}
	
	public void SetID( int inID )
	{
		id = inID;
	}
}
