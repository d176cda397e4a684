/*
 * Turns trigger-enter callbacks from several TriggerEvent components into game events: an obstacle
 * hit carrying the collider's tag, a shielded hit, passing an obstacle, and collecting currency.
 * Shield and invincibility flags, set from outside, decide which hazard event is raised.
 */
using UnityEngine;

public class BirdCollisionControl : MonoBehaviour {
	
	public TriggerEvent[] colliderTriggerEvents;
	
	private bool _isInvincible;
	public bool isInvincible{get{return _isInvincible;}}
	
	private bool _isShielded;
	public bool isShielded{get{return _isShielded;}}

	public event System.Action<string> CollidedWithHazardEvent;
	public event System.Action CollidedWithHazardWhileShieldedEvent;
	
	public event System.Action PassedObstacleEvent;
	public event System.Action CollectedCurrency;
	
	
	private bool collided = false;
	
	void Start()
	{
		SubscribeToTriggerEvents(true);
	}
	

	
	void CollidedWithObject(Collider collider)
	{
		if(collider.gameObject.layer == LayerMask.NameToLayer("Obstacle"))
		{
			// Invincibility takes priority, so an invincible bird ignores obstacles entirely; a
			// shielded hit raises the shielded event and keeps the subscriptions.
			if(!isInvincible && isShielded)
			{
				CollidedWithHazardWhileShieldedEvent();
			}
			else if(!isInvincible)
			{
				CollidedWithHazardEvent(collider.gameObject.tag);
				
				// After an unshielded hit every trigger is unsubscribed, so the hit is reported
				// once and later contacts are ignored.
				SubscribeToTriggerEvents(false);
			}
		}
		else
		{
			// Out-of-bounds is reported whatever the shield or invincibility state, and it does
			// not unsubscribe.
			if(collider.gameObject.layer == LayerMask.NameToLayer("OutOfBounds"))
			{
				CollidedWithHazardEvent(collider.gameObject.tag);
			}
			
			if(collider.gameObject.tag == "PassTrigger")
			{
				PassedObstacle();
			}
			if(collider.gameObject.tag == "Currency")
			{
				CollectedCurrency();
			}
		}
	}
	
	void SubscribeToTriggerEvents(bool subscribe)
	{
		foreach(TriggerEvent te in colliderTriggerEvents)
		{
			if(subscribe)
			{
				te.TriggerEnterEvent += CollidedWithObject;
			}
			else
			{
				te.TriggerEnterEvent -= CollidedWithObject;
			}
		}
	}
	
	void PassedObstacle()
	{
		if(PassedObstacleEvent != null) PassedObstacleEvent();
	}
	
	public void MakeInvincible(bool make)
	{
		_isInvincible = make;
	}
	
	public void MakeShielded(bool make)
	{
		_isShielded = make;
	}
	
}
