/*
 * A pickup placed at a given x and a random height. Touching it hides the visible object, plays a
 * sound and adds one unit to the session currency.
 */
using UnityEngine;

public class CurrencyCollectable : MonoBehaviour {

	public Vector2 verticalLimits;
	public GameObject collectableObject;
		
	public AudioSource audioSource;
	
	public TriggerEvent triggerEvent;
		
	void Awake()
	{
		triggerEvent.TriggerEnterEvent += OnTriggerEnter;
	}

	
	public void Spawn(float xPos)
	{
		collectableObject.SetActive(true);
		
		// verticalLimits.x is the lower bound and verticalLimits.y the upper bound.
		transform.position = new Vector3(xPos, Random.Range(verticalLimits.x, verticalLimits.y), transform.position.z);
	}
	
	public void OnTriggerEnter(Collider collider)
	{
		// Only the child is hidden, so this object stays alive and Spawn can reuse it.
		collectableObject.SetActive(false);
		
		audioSource.Play();
		
		CurrencyControl.CollectedCurrency();	
	}
	
}
