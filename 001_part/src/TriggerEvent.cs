/*
 * Relays this GameObject's trigger enter, stay and exit callbacks as C# events, so other scripts
 * can react without their own handlers. It also lets them switch the collider on or off. Each
 * event fires only while at least one listener is attached.
 */
using UnityEngine;

public class TriggerEvent : MonoBehaviour 
{
	
	public event System.Action<Collider> TriggerEnterEvent;
	public event System.Action<Collider> TriggerStayEvent;
	public event System.Action<Collider> TriggerExitEvent;
	
	void OnTriggerEnter(Collider collider)
	{
		if (TriggerEnterEvent != null)
		{
			TriggerEnterEvent(collider);
		}
	}

	void OnTriggerStay(Collider collider)
	{
		if (TriggerStayEvent != null)
		{
			TriggerStayEvent(collider);
		}
	}

	void OnTriggerExit(Collider collider)
	{
		if (TriggerExitEvent != null)
		{
			TriggerExitEvent(collider);
		}
	}

	public void EnableCollider(bool enable)
	{
		collider.enabled = enable;
	}

}
