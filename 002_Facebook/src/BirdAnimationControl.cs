/*
 * Swaps the bird's visuals in response to gameplay. When BirdControl raises HitHazardEvent, the
 * flying bird is hidden and a death object is shown, chosen by the obstacle's tag string. Other
 * callers can briefly swap to the squawk sprite or make the flying sprite blink. Both routines
 * toggle the same two renderers, and ShowFlyingAnimation returns them to fly sprite shown and
 * squawk sprite hidden.
 */
using UnityEngine;
using System.Collections;

public class BirdAnimationControl : MonoBehaviour {

	public BirdControl birdControl;
	
	public CharacterObjectSwitch deathChoppedSwitch;
	public GameObject deathDefault;
	public GameObject deathElectrocuted;
	public GameObject deathFire;
	
	public GameObject flyingBirdParentObject;
	public SpriteRenderer flySpriteRenderer;
	public SpriteRenderer squawkSpriteRenderer;
	public float squawkAnimationTime = 0.1f;
	
	public float flashTimeFrequency = 0.3f;
	
	
	private Animator anim;

	
	void Awake()
	{
		// Bound in Awake, before any Start runs, so the death display is in place before play
		// begins; birdControl must be assigned in the inspector.
		birdControl.HitHazardEvent += PlayDeathAnimation;
	}
	
	
	void PlayDeathAnimation(string obstacleDescription)
	{
		DisplayFlyingBird(false);
		
		// A tag not listed here shows no death object, even though the flying bird has already
		// been hidden.
		switch(obstacleDescription)
		{
			case "SharpObstacle":
				// The chopped death variant is picked per character through the switch rather than
				// by a single object.
				deathChoppedSwitch.EnableCharacter(CharacterControl.currentCharacter);
				break;
			
			case "ElectricObstacle":
				deathElectrocuted.SetActive(true);
				break;
			
			case "FireObstacle":
				deathFire.SetActive(true);
				break;
			
			case "BasicObstacle":
				deathDefault.SetActive(true);
				break;
				
			case "OutOfBounds":
				deathDefault.SetActive(true);
				break;
		}
	}
	
	
	
	void DisplayFlyingBird(bool display)
	{
		flyingBirdParentObject.active = display;
	}
	
	
	
	#region squawk
	public void Squawk()
	{
		StartCoroutine(SquawkCoroutine());
	}
	
	private IEnumerator SquawkCoroutine()
	{
		ShowFlyingSquawkAnimation();
		
		yield return new WaitForSeconds(squawkAnimationTime);
		
		ShowFlyingAnimation();
	}

	void ShowFlyingAnimation()
	{
		flySpriteRenderer.enabled = true;
		squawkSpriteRenderer.enabled = false;
	}
	
	void ShowFlyingSquawkAnimation()
	{
		flySpriteRenderer.enabled = false;
		squawkSpriteRenderer.enabled = true;
	}
	#endregion
	
		
	#region flash
	public void FlashBird(bool flash)
	{
		if(flash)
		{
			// The string form is used so the StopCoroutine call with the same name can end this
			// endless loop; calling FlashBird(true) twice starts two loops.
			StartCoroutine("FlashBirdCoroutine");
		}
		else
		{
			StopCoroutine("FlashBirdCoroutine");
			ShowFlyingAnimation();
		}
	}
	
	private IEnumerator FlashBirdCoroutine()
	{
		ShowFlyingAnimation();
		// With flashTimeFrequency 0.3 the sprite is hidden for 0.3 s, then shown for 0.3 s,
		// repeating until FlashBird(false) stops it.
		while(true)
		{
			flySpriteRenderer.enabled = false;	
		
			yield return new WaitForSeconds(flashTimeFrequency);
			
			flySpriteRenderer.enabled = true;
			
			yield return new WaitForSeconds(flashTimeFrequency);	
		}			
	}
	#endregion

}
