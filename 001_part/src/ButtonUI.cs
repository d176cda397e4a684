/*
 * Turns the press, release and slide-off calls that ButtonUIManager sends into a named method call
 * on scriptWithMethodToInvoke. Each press type adds its own material swaps, an optional scale
 * animation and audio. buttonActive holds the pressed or toggled state. isDisabled blocks the
 * entry points, and EnableButton sets it together with the collider.
 */
using UnityEngine;
using System.Collections;

public class ButtonUI : MonoBehaviour
{
	public delegate void ButtonUIAction();
	
	public ButtonPressType buttonPressType;
	public MonoBehaviour 	scriptWithMethodToInvoke;
	public float			invokeDelay;
	public string			methodToInvoke;
	
	public Material[]		materialStates;
	
	public float			repeatFrequency;
	
	public AudioClip		pressAudioClip;
	public AudioClip		actionAudioClip;
	
	AudioSource				audioSource;
	
	bool buttonActive;
	bool toggleOn;
	
	[ SerializeField, HideInInspector ]
	CurveAnimationScale curveAnimationScale;
	
	bool isDisabled = false;
	
	/// <summary>
	/// When no method name is set, it falls back to the object name plus Pressed, so an object
	/// named Play invokes PlayPressed.
	/// </summary>
	public virtual void Awake()
	{
		//add scale functionality by finding CAS if only have it via the Inspector
		if( curveAnimationScale == null )
			curveAnimationScale = gameObject.GetComponent<CurveAnimationScale>();
		
		//set message
		if( string.IsNullOrEmpty( methodToInvoke ) )
			methodToInvoke = gameObject.name + "Pressed";
		
		//initialize audio component
		audioSource = gameObject.GetComponent<AudioSource>();
	}
	
	void Start()
	{
	}
	
	public void ButtonPressed()
	{
		if( isDisabled )
			return;
		
		if( curveAnimationScale )
			curveAnimationScale.AnimateTransform( CurveDirection.forward );
		
		// onRelease only shows the pressed material here and acts later in ButtonOverRelease.
		// onPress acts at once without changing material, both does the two, and repeat hands off
		// to the RepeatButton coroutine.
		switch( buttonPressType )
		{
		
		case( ButtonPressType.onRelease ):
			
			SetRendererMaterial( 1 );
			
			buttonActive  = true;
			
			break;
			
		case( ButtonPressType.onPress ):
			
			buttonActive = true;
			
			ButtonActionOnPress();
			
			break;
			
		case( ButtonPressType.both ):
			
			SetRendererMaterial( 1 );
			
			buttonActive = true;
		
			ButtonActionOnPress();
			
			break;
			
		case( ButtonPressType.repeat ):
			
			SetRendererMaterial( 1 );
			
			buttonActive = true;
			
			StartCoroutine( "RepeatButton" );
			
			break;
		
		// Toggle and tab read materialStates[1] directly, so they need at least two materials.
		// ButtonNotPressed ignores both types, so their active state outlasts the release until
		// EnterDefaultState clears it.
		case( ButtonPressType.toggle ):
			
			//do the action method
			ButtonActionOnPress();
			
			buttonActive = !buttonActive;
			
			//change material accordingly
			if( buttonActive )
			{
				renderer.material 	= materialStates[ 1 ];
			}
			else
			{
				renderer.material 	= materialStates[ 0 ];
			}
			
			break;
		
		case( ButtonPressType.tab ):
		
			// A tab acts only on its first press; further presses do nothing until buttonActive is
			// cleared.
			if( buttonActive == false )
			{
				ButtonActionOnPress();
				
				buttonActive = true;
				renderer.material = materialStates[ 1 ];
			}
			
			break;
		}
		
		PlayButtonAudio( pressAudioClip );
	}
	
	public void ButtonOverRelease()
	{
		if( isDisabled )
			return;
			
		switch( buttonPressType )
		{
		
		case( ButtonPressType.onRelease ):
			
			ButtonAction();
			
			break;
		}
	}
	
	protected virtual void CallMethod()
	{
		if( scriptWithMethodToInvoke == null ){
			Debug.LogError( "Script reference null on button object - " + gameObject.name );
			return;
		}
		
		// MonoBehaviour.Invoke finds the method by name on the target script and runs it after
		// invokeDelay seconds.
		scriptWithMethodToInvoke.Invoke( methodToInvoke, invokeDelay );
	}
	
	public void ButtonNotPressed()
	{
		if( isDisabled ) return;
		if( buttonPressType == ButtonPressType.toggle ) return;
		if( buttonPressType == ButtonPressType.tab ) return;
		
		EnterDefaultState();
	}
	
	public void SetRendererMaterial( int materialIndex )
	{
			if( materialStates.Length > materialIndex )
				renderer.material = materialStates[ materialIndex ];
	}
	
	public void EnterDefaultState()
	{
		buttonActive = false;
		
		SetRendererMaterial( 0 );
		
		if( curveAnimationScale )
			curveAnimationScale.AnimateTransform( CurveDirection.backward );
		
		EnableButton( true );
		
		// Stopping by name works because RepeatButton was started with the string overload of
		// StartCoroutine.
		StopCoroutine( "RepeatButton" );
	}
	
	public void EnterPressedState()
	{
		SetRendererMaterial( 1 );
		
		EnableButton( false );
	}
	
	public void ButtonActionOnPress()
	{
		if( isDisabled ) return;
		
		CallMethod();
	}
	
	public void ButtonAction()
	{
		if( isDisabled ) return;
		
		CallMethod();
		
		PlayButtonAudio( actionAudioClip );
	}
	
	/// <summary>
	/// With repeatFrequency 0.1 the method runs at the press, then at 0.4 s, 0.5 s and so on while
	/// buttonActive stays true. The inner check skips the call when the release comes during a
	/// wait.
	/// </summary>
	public IEnumerator RepeatButton()
	{
		CallMethod();
		
		yield return new WaitForSeconds( repeatFrequency * 3 );
		
		while( buttonActive )
		{
			yield return new WaitForSeconds( repeatFrequency );
			
			if( buttonActive )
			{
				if( !isDisabled )
				{
					CallMethod();
				}
			}
		}
	}
	
	public void EnableButton( bool b )
	{
		if( collider != null )
			collider.enabled = b;
		
		isDisabled = !b;
	}
	
	void PlayButtonAudio( AudioClip clip )
	{
		if( clip != null )
		{
			audioSource.clip = clip;
			audioSource.Play();
		}
	}
	
	/// <summary>
	/// The collider comes back only for a button that is not disabled, so an off-screen button
	/// cannot be hit by the manager's raycasts.
	/// </summary>
	public void OnBecameVisible()
	{
		if( !isDisabled && collider != null )
		{
			gameObject.collider.enabled = true;
		}
	}
	
	public void OnBecameInvisible()
	{
		if( collider != null )
		{
			gameObject.collider.enabled = false;
		}
	}
	
	public void AddScaleFunctionality()
	{
		curveAnimationScale = gameObject.AddComponent<CurveAnimationScale>();
		curveAnimationScale.RunAnimationScaleWizard( AnimationScaleWizard.buttonScale );
	}
	
	public bool GetButtonActive()
	{
		return buttonActive;
	}
	
	public void AddButtonMenuMessageID()
	{
		scriptWithMethodToInvoke  		= gameObject.AddComponent<ButtonIDRouter>();
		methodToInvoke 					= "PassIDToMenu";
	}
}
