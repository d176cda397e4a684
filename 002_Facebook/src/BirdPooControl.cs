/*
 * Shows a poo animation when this trigger meets an obstacle, unless the bird is shielded, and
 * hides it once the animator's first layer has played through. The component enables itself only
 * while the poo is shown, so Update runs only during the animation. It stops watching for
 * obstacles when the bird dies.
 */
using UnityEngine;

public class BirdPooControl : MonoBehaviour {

	public FollowTransform followTransform;
	public TriggerEvent triggerEvent;
	public Animator pooAnimator;
	public GameObject pooObject;
	
	public BirdCollisionControl birdCollisionControl;
	
	private bool isPooing = false;
	
	void Awake()
	{
		
	}
	
	void Start()
	{
		triggerEvent.TriggerEnterEvent += TimeToPoo;
		
		// BirdControl.inst is assigned in Awake, so it is available here in Start.
		BirdControl.inst.DiedEvent += StopMonitoringForPoo;
		
		pooObject.SetActive(false);
	}
	
	void StopMonitoringForPoo()
	{
		triggerEvent.EnableCollider(false);
	}
	
	public void TimeToPoo(Collider collider)
	{
		if(!isPooing)
		{
			if(collider.gameObject.layer == LayerMask.NameToLayer("Obstacle"))
			{
				Poo(true);
			}
		}
	}
	
	void Poo(bool poo)
	{
		// Showing needs the bird to be unshielded; hiding always goes ahead.
		if(!poo || !birdCollisionControl.isShielded)
		{
			pooObject.SetActive(poo);
			
			isPooing = poo;
			
			this.enabled = poo;
						
			pooObject.SetActive(poo);
			// Following is paused while the poo is shown and resumed once it is hidden.
			followTransform.enabled = !poo;
			
			if(poo) audio.Play();
		}
	}
	
	void Update()
	{
		if(pooObject.activeSelf)
		{
			// A normalizedTime above 1 means the current state has run past one full length.
			if(pooAnimator.GetCurrentAnimatorStateInfo(0).normalizedTime > 1)
			{
				Poo(false);
			}
		}
	}
}
