/*
 * Moves the bird vertically and ties it to input, collisions and game speed. GameInput touches
 * apply a jump and set flightHeld. In tap mode each jump resets vertical velocity; in hold mode
 * FixedUpdate adds a capped fraction of flap strength while the touch is held. Update adds
 * gravity, tilts the sprite and moves the bird by the velocity. Collision events are re-raised as
 * this class's own events, with a hat acting as a one-hit shield followed by a timed invincible,
 * flashing period.
 */
using UnityEngine;
using System.Collections;

public class BirdControl : MonoBehaviour {

public static BirdControl inst;

	#region members
	public enum ControlMethod
	{
		tap,
		hold
	}
	/// <summary>
	/// Stays at tap, the first enum value, until SetControlMethod is called.
	/// </summary>
	private ControlMethod controlMethod;
	public bool disableVerticalMovement = false;
	
	public GameInput gameInput;
	public BirdCollisionControl collisionControl;
	public BirdAnimationControl animationControl;
	public BirdHatControl birdHatControl;
	
	public AudioSource passedObstacleAudioSource;
	
	/// <summary>
	/// Vertical velocity in units per second; negative values move the bird down, and the gravity
	/// fields are added to it each frame.
	/// </summary>
	private float verticalForce = 0;
	public float flapStrengthTapMode;
	public float flapStrengthHoldMode;
	public float gravityTapMode;
	public float gravityHoldMode;
	public float holdJumpFraction = 0.2f;
	
	public Transform birdSpriteTransform;
	public Quaternion jumpMaxRotation;
	public Quaternion fallMaxRotation;
	public float jumpRotationSpeed;
	public float fallRotationSpeed;
			
	private bool increaseMaxHeight = false;
	public float maxFlyHeight;
	public float maxFlyHeightIPhone5;

	public float speedDownLocalXPos = -113f;
	private float normalSpeedLocalXPos;
	
	public float hitCoolDownTime = 1.0f;
		
	public event System.Action DiedEvent;
	public event System.Action<string> HitHazardEvent;
	public event System.Action PassedObstacleEvent;
	public event System.Action FlapEvent;
	public event System.Action<bool> HoldFlapEvent;
	public event System.Action<string> LostHatEvent;


	private float lastFrameVerticalPosition;
	/// <summary>
	/// The change in world y since LateUpdate stored it on the previous frame.
	/// </summary>
	private float verticalMovement
	{
		get
		{
			return transform.position.y - lastFrameVerticalPosition;
		}
	}
	
	private bool flightHeld = false;	
	private bool slowDownHeld = false;

	private Transform cachedTransform;
	
	#endregion
	
	#region initialization
	void Awake()
	{
		inst = this;

		cachedTransform = transform;
		
		// Orientation changes decide which height cap ApplyJump uses.
		AspectRatioEvents.OrientationChangedEvent += ChangeMaxHeight;
	}
	
	
	void ChangeMaxHeight(ScreenOrientation screenOrientation)
	{
		// If we're in portrait we need to check if the device is an iPhone 5, which has a taller screen
		// than most other iPhone
		increaseMaxHeight = false;
		if (screenOrientation == ScreenOrientation.Portrait && AspectRatioEvents.isRatioTheAnnoyingiPhone5One) 
		{
			increaseMaxHeight = true;
		}		
	}

	void OnDestroy()
	{
		AspectRatioEvents.OrientationChangedEvent -= ChangeMaxHeight;
	}
	
	void Start()
	{
		collisionControl.CollidedWithHazardEvent += CollidedWithHazard;
		collisionControl.PassedObstacleEvent += PassedObstacle;
		collisionControl.CollidedWithHazardWhileShieldedEvent += HitObstacleWhileShielded;		
		collisionControl.CollectedCurrency += HandleCollectedCurrency;
	
		gameInput.TouchedPlayAreaEvent += Fly;
		gameInput.LiftedPlayAreaEvent += StopFly;
			
		SpeedControl.inst.SpeedChangedEvent += SpeedChanged;
		// Taken in Start as the x position the bird holds at full speed.
		normalSpeedLocalXPos = cachedTransform.localPosition.x;
	}	
	#endregion
	
	
	public void Enable(bool enable)
	{
		// Disabling the component stops Update, FixedUpdate and LateUpdate, which freezes
		// movement; enabling also gives an opening jump.
		this.enabled = enable;
		
		if(enable)
		{
			ApplyJump();
			
			gameInput.GameStarted();
		}
		else
		{
			gameInput.GameEnded();
		}
	}
	
	public void SetControlMethod(ControlMethod initControlMethod)
	{
		controlMethod = initControlMethod;
	}
		
	void FixedUpdate()
	{		
		//check bird upward movement
		if(controlMethod == ControlMethod.hold)
		{
			//presence of touch results in force upward, makes gravity a relevant factor
			if(flightHeld)
			{
				// Each physics step while held adds flapStrengthHoldMode * holdJumpFraction, with
				// the cap applied in ApplyJump.
				ApplyJump ();
			}
		}		
	}
	
	void Update()
	{
		if(!disableVerticalMovement)
		{
			//tap control means no need to account for user enforced upward movement but does need to account for
			//rotation
			if(controlMethod == ControlMethod.tap)
			{
				// With gravityTapMode -30 and a 0.02 s frame, velocity drops by 0.6 each frame.
				verticalForce += gravityTapMode * Time.deltaTime;
				
				if(verticalForce < 0)				
				{
					// The rotation speeds are degrees per second, so the tilt eases toward the
					// limit instead of snapping.
					birdSpriteTransform.rotation = Quaternion.RotateTowards(birdSpriteTransform.rotation, fallMaxRotation, fallRotationSpeed*Time.deltaTime);
				}
				else
				{
					birdSpriteTransform.rotation = Quaternion.RotateTowards(birdSpriteTransform.rotation, jumpMaxRotation, jumpRotationSpeed*Time.deltaTime);
				}
									
			}
			
			
			if(controlMethod == ControlMethod.hold)
			{
				//currently only gravity on every update, if user touching will override with additional upward
				verticalForce += gravityHoldMode * Time.deltaTime;
				
				if(!flightHeld)
				{
					// Raised every frame, so listeners receive repeated false while released and
					// true while held.
					if(HoldFlapEvent != null) HoldFlapEvent(false);
					
					if(verticalForce < 0)				
					{
						// Hold mode tilts at a quarter of jumpRotationSpeed in both directions,
						// which gives a gentler sway than tap mode.
						birdSpriteTransform.rotation = Quaternion.RotateTowards(birdSpriteTransform.rotation, fallMaxRotation, jumpRotationSpeed*Time.deltaTime*0.25f);
					}
					else
					{
						birdSpriteTransform.rotation = Quaternion.RotateTowards(birdSpriteTransform.rotation, jumpMaxRotation, jumpRotationSpeed*Time.deltaTime*0.25f);
					}
				}
				else
				{
					birdSpriteTransform.rotation = Quaternion.RotateTowards(birdSpriteTransform.rotation, jumpMaxRotation, jumpRotationSpeed*Time.deltaTime*0.25f);
					if(HoldFlapEvent != null) HoldFlapEvent(true);
				}
			}
			
			// A simple per-frame step: at velocity 50 and a 0.02 s frame the bird rises 1 unit.
			cachedTransform.localPosition += Vector3.up * (verticalForce*Time.deltaTime);
		}
			
	}
	
	void LateUpdate()
	{
		// Stored after all Updates so verticalMovement compares against the position at the end of
		// the frame.
		lastFrameVerticalPosition = cachedTransform.position.y;
	}
	
	
	void Fly()
	{
		ApplyJump();
		
		// The first touch gives an immediate jump, and hold mode then keeps adding force while
		// flightHeld stays true.
		flightHeld = true;
	}
	
	void StopFly()
	{
		flightHeld = false;
	}
	
	void SpeedChanged(float newSpeed)
	{
		// Lerp clamps newSpeed to 0..1. At 0 the bird sits at speedDownLocalXPos, and at 1 at its
		// starting x; with -113 and 0, a speed of 0.5 gives -56.5.
		float changePoint = Mathf.Lerp(speedDownLocalXPos, normalSpeedLocalXPos, newSpeed);
		cachedTransform.localPosition = new Vector3(changePoint, cachedTransform.localPosition.y, cachedTransform.localPosition.z);
	}
	
	void ApplyJump()
	{
		
		float currentMaxFlyheight = increaseMaxHeight ? maxFlyHeightIPhone5 : maxFlyHeight;
		
		// At or above the cap no force is added and no FlapEvent fires, so gravity pulls the bird
		// back down.
		if(cachedTransform.position.y < currentMaxFlyheight)
		{
			if(controlMethod == ControlMethod.tap)
			{
				// Tap mode replaces the velocity, so a jump is the same height whether the bird
				// was rising or falling.
				verticalForce = flapStrengthTapMode;
				
				if(FlapEvent != null) FlapEvent();
			}
			if(controlMethod == ControlMethod.hold)
			{
				verticalForce += flapStrengthHoldMode * holdJumpFraction;
				// Hold jump is independent and spammable, could be jumping up ranging fractions instead of constant amounts
				// should in theory provide a more fluid simulation of flapping
				// Needs caps to work though, so if player manages to gather a drastic bundle of force it is cut off to a constant amount
				if(verticalForce > flapStrengthHoldMode)
				{
					verticalForce = flapStrengthHoldMode;
				}
			}
		}
	}
	
	#region other collision callbacks
	
	void CollidedWithHazard(string objectDescription)
	{
		// The hazard event fires before DiedEvent, so death visuals and audio are triggered before
		// death handlers run.
		if(HitHazardEvent != null) HitHazardEvent(objectDescription);
		if(DiedEvent != null) DiedEvent();
	}
	
	void PassedObstacle()
	{
		if(PassedObstacleEvent != null) PassedObstacleEvent();
		
		passedObstacleAudioSource.Play();
	}
	
	#endregion

	public void CollectedHat(string hatName)
	{
		birdHatControl.DisplayHat(hatName);
		// After a hat is collected, the next obstacle hit is absorbed instead of killing the bird.
		collisionControl.MakeShielded(true);
	}

	void HitObstacleWhileShielded()
	{

		// The hat name is read before the hats are hidden, so listeners learn which hat was lost.
		if(LostHatEvent != null) LostHatEvent(birdHatControl.displayedHat);
		
		collisionControl.MakeShielded(false);
		
		StartCoroutine(HitObstacleWhileShieldedCoroutine());
	}
	
	private void HandleCollectedCurrency()
	{
		animationControl.Squawk();
	}
	
	IEnumerator HitObstacleWhileShieldedCoroutine()
	{
		birdHatControl.HideHats();
		animationControl.FlashBird(true);
		// For hitCoolDownTime seconds obstacles are ignored; afterwards the bird stops flashing
		// and is vulnerable again, now without a shield.
		collisionControl.MakeInvincible(true);
		
		yield return new WaitForSeconds(hitCoolDownTime);
		
		animationControl.FlashBird(false);
		collisionControl.MakeInvincible(false);
	}
}
