/*
 * Reads touches, or the left mouse button when there are none, and raises separate press and
 * release events for a slow-down button region and the rest of the play area. Each region tracks
 * one finger id, so a second finger in the same region is ignored until the first lifts. The
 * component stays disabled from Awake until GameStarted, so no input is raised outside a game. The
 * SetButtonArea methods move the region to a screen corner while keeping its size.
 */
using UnityEngine;

public class GameInput : MonoBehaviour {

	public TouchArea touchArea;
	
	
	/// <summary>
	/// -1 means no finger is currently held on the play area.
	/// </summary>
	private int touchPlayAreaFingerID = -1;
	public event System.Action TouchedPlayAreaEvent;
	public event System.Action LiftedPlayAreaEvent;
	
	
	private int touchSlowDownFingerID = -1;
	public event System.Action TouchedSlowDownEvent;
	public event System.Action LiftedSlowDownEvent;
		
	
	
	void Awake()
	{
		this.enabled = false;
	}
	
	public void GameStarted()
	{
		this.enabled = true;
	}
	
	public void GameEnded()
	{
		this.enabled = false;
	}
	
	
	void Update()
	{
		bool touchDetected = false;
		if(Input.touchCount > 0)
		{
			touchDetected = true;
			
			for (int i = 0; i < Input.touchCount; ++i) 
            {
                Touch touch = Input.GetTouch(i);
                if(touch.phase == TouchPhase.Began) AssessTouchDown(touch);
                if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) AssessTouchLifted(touch);
			}
		}
		
		
		// The mouse is read only on frames with no touches, so a touch is never counted twice.
		if(!touchDetected)
		{
			if(Input.GetMouseButtonDown(0))
			{
				if(EvaluateTouchedSlowDownButton(Input.mousePosition))
				{
					if(TouchedSlowDownEvent != null) TouchedSlowDownEvent();
				}
				else
				{
					if(TouchedPlayAreaEvent != null) TouchedPlayAreaEvent();
				}
			}
			
			if(Input.GetMouseButtonUp(0))
			{
				// Both lift events fire on mouse release, because the mouse path does not record
				// which region was pressed.
				if(LiftedPlayAreaEvent != null) LiftedPlayAreaEvent();
				
				if(LiftedSlowDownEvent != null) LiftedSlowDownEvent();
			}		
		}
		
	}
	
	
	bool EvaluateTouchedSlowDownButton(Vector2 touchPos)
	{
		return touchArea.IsInsideTouchArea(touchPos);
	}
	
	void AssessTouchDown(Touch touch)
	{
		if(EvaluateTouchedSlowDownButton(touch.position))
		{
			// Ignored while another finger already holds the slow-down button.
			if(touchSlowDownFingerID == -1)
			{
				touchSlowDownFingerID = touch.fingerId;
				if(TouchedSlowDownEvent != null) TouchedSlowDownEvent();
			}
		}
		else
		{
			if(touchPlayAreaFingerID == -1)
			{
				touchPlayAreaFingerID = touch.fingerId;
				if(TouchedPlayAreaEvent != null) TouchedPlayAreaEvent();
			}
		}
	}
	
	void AssessTouchLifted(Touch touch)
	{
		// Two separate checks, so each region is released only by the finger that pressed it.
		if(touch.fingerId == touchPlayAreaFingerID)
		{
			touchPlayAreaFingerID = -1;
			if(LiftedPlayAreaEvent != null) LiftedPlayAreaEvent();
		}
		
		
		if(touch.fingerId == touchSlowDownFingerID)
		{
			touchSlowDownFingerID = -1;
			if(LiftedSlowDownEvent != null) LiftedSlowDownEvent();
		}
	}
	
	
	public void SetButtonAreaBottomLeft()
	{
		Rect r = touchArea.touchArea;
		// On a 1136-pixel-tall screen with a 200-pixel-tall area, y becomes 936.
		touchArea.UpdateTouchArea(new Rect(0, Screen.height-r.height, r.width, r.height));
	}
	
	public void SetButtonAreaTopLeft()
	{
		Rect r = touchArea.touchArea;
		touchArea.UpdateTouchArea(new Rect(0, 0, r.width, r.height));
	}
	
	public void SetButtonAreaTopRight()
	{
		Rect r = touchArea.touchArea;
		// x is measured from the right edge, so the area's right side meets the screen edge.
		touchArea.UpdateTouchArea(new Rect(Screen.width-r.width, 0, r.width, r.height));
	}
	
	public void SetButtonAreaBottomRight()
	{
		Rect r = touchArea.touchArea;
		touchArea.UpdateTouchArea(new Rect(Screen.width-r.width, Screen.height-r.height, r.width, r.height));
	}
}
