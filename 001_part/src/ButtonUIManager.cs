using UnityEngine;

public class ButtonUIManager : MonoBehaviour
{
	public static ButtonUIManager inst;
	
	//cameras to check for when ray cast is out being check from menu clicks
	public Camera[] cameras;
	public LayerMask cullingMask;
	
	int currentCamInUse;
	
	bool buttonHit;
	bool overHitButton;
	
	ButtonUI currentButton;
	int buttonInstanceID;
	
	public void Awake()
	{
		// The last instance to wake replaces any earlier one.
		inst = this;
	}
	
	public void Start()
	{
		buttonInstanceID 	= -1;
		// -1 means no camera is locked, so every camera is tested.
		currentCamInUse   	= -1;
	}
	
	public void DropAllButtonLinks()
	{
		if( currentButton )
		{
			currentButton.ButtonNotPressed();
			currentButton		= null;
		}
		
		buttonHit   		= false;
		overHitButton  	 	= false;
		buttonInstanceID    = -1;
		currentCamInUse   	= -1;
	}
	
	//clear button references when button manager deactivated
	void OnDisable()
	{
		DropAllButtonLinks();
	}
	
	public void Update()
	{
		if( Input.GetMouseButtonDown( 0 ) ) {
			CheckForButtonHit();
		}
		
		// While held, raycast again every frame to track the pointer sliding off the button and
		// back on.
		if( buttonHit ) {
			CheckForButtonHit();
		
			if( Input.GetMouseButtonUp( 0 ) ) {
				buttonHit = false;
				
				// The release action fires only if the pointer is still over the pressed button.
				if( overHitButton ) { //only checking for over hit now
					currentButton.ButtonOverRelease();
				}
				
				DropAllButtonLinks();
			}
		}
	}
	
	public void CheckForButtonHit()
	{
		Vector2 	 camBounds;
		
		if( currentCamInUse > -1 ) {
			// Once a button is hit only its camera is tested, e.g. camera 2 gives the range [2,
			// 3).
			camBounds = new Vector2( currentCamInUse, currentCamInUse + 1 );
		} else {
			camBounds = new Vector2( 0, cameras.Length );
		}
		
		for( int i = (int)camBounds.x; i < (int)camBounds.y; i++ ) {
			Ray ray 				= cameras[ i ].ScreenPointToRay( Input.mousePosition );		
			RaycastHit hit;
			
			if( Physics.Raycast( ray, out hit, float.PositiveInfinity, cullingMask ) )
			{
				//if button hasn't been pressed
				if( buttonHit == false ) {
					//check for buttonUI script
					ButtonUI button = hit.collider.gameObject.GetComponent<ButtonUI>();
					
					//if there is one, click the button
					if( button ) {
						
						// An onPress button first releases the previous button through
						// ButtonNotPressed.
						if( button.buttonPressType == ButtonPressType.onPress ) {
							//if button supposed to activate on press drop any links from pervious button press
							DropAllButtonLinks();
						}
						
						//mouse was clicked and set that button was hit
						buttonHit				= true;
						overHitButton 			= true;
						
						//set up reference to hit button
						currentButton			= button;
						buttonInstanceID   	 	= hit.collider.gameObject.GetInstanceID();
						
						//call method on button
						currentButton.ButtonPressed();
						
						//save camera for reference
						currentCamInUse = i;
						
						//stop loop
						i = cameras.Length;
					}
				}
				
				//if swipe from other button to this one over old button get reference
				if( buttonHit && !overHitButton && buttonInstanceID == hit.collider.gameObject.GetInstanceID() ) {
					// Sliding back onto the held button presses it again.
					overHitButton = true;
					currentButton.ButtonPressed();
				}
				
				//if currently holding button and swip off button
				if( buttonHit && buttonInstanceID != hit.collider.gameObject.GetInstanceID() ) {
					
					// This repeats on every frame the ray hits some other collider while the
					// button is held.
					overHitButton = false;
					
					currentButton.ButtonNotPressed();
				}
				
				//break out of loop and don't allow more buttons to be clicked
				i = (int)camBounds.y;
			}
			else
			{	
				// Nothing hit: release the visual press once, but keep the link so a later return
				// can re-press.
				if( overHitButton ) {
					overHitButton = false;
					currentButton.ButtonNotPressed();
				}
			}
		}
	}
	
	public bool IsButtonPressed()
	{
		return buttonHit;
	}
}
