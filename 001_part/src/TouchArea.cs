/*
 * Keeps a screen-pixel rectangle for hit-testing touches, defined either in pixels or as fractions
 * of the screen size. Update recalculates it every frame, also in edit mode, so it follows
 * resolution changes. An optional OnGUI box shows the area during development.
 */
using UnityEngine;



[ExecuteInEditMode]
public class TouchArea : MonoBehaviour 
{
	public bool pixels;
	/// <summary>
	/// With pixels false, this default covers the whole screen.
	/// </summary>
	public Rect touchArea = new Rect(0,0,1,1);

	private Rect screenTouchArea; // touchArea, but on the screenspace

	bool touchAreaPreview; // Used to display a gui box which can be useful for development

	void Awake()
	{
		UpdateTouchArea(touchArea);
	}

	void Update()
	{
		UpdateTouchArea(touchArea);
	}

	public void UpdateTouchArea(Rect newTouchArea)
	{
		touchArea = newTouchArea;
		CalculateScreenTouchArea();
	}

	public void CalculateScreenTouchArea()
	{
		float x,y,w,h;

		x = touchArea.x;
		y = touchArea.y;
		w = touchArea.width;
		h = touchArea.height;

		if (pixels == false)
		{
			// Fractions scale by screen size: an x of 0.5 on a 1920-wide screen gives 960.
			x *= Screen.width;
			y *= Screen.height;
			w *= Screen.width;
			h *= Screen.height;
		}

		screenTouchArea = new Rect(x,y,w,h);
	}

	public bool IsInsideTouchArea(Vector2 touch)
	{
		// Input positions start at the bottom-left while GUI Rects start at the top-left, so y is
		// flipped: on a 1080-high screen, a touch at y 100 becomes 980.
		touch = new Vector2(touch.x, Screen.height - touch.y);
	
		// Strict comparisons exclude points lying exactly on an edge.
		if (touch.x > screenTouchArea.x && touch.x < screenTouchArea.x + screenTouchArea.width)
		{
			if (touch.y > screenTouchArea.y && touch.y < screenTouchArea.y + screenTouchArea.height)
			{
				return true;
			}
		}

		return false;
	}

	public bool IsMousePosInsideTouchArea()
	{
		return IsInsideTouchArea(Input.mousePosition);
	}

	public void TogglePreview()
	{
		CalculateScreenTouchArea();
		touchAreaPreview = !touchAreaPreview;
	}
	public void StopPreview()
	{
		touchAreaPreview = false;
	}
	public bool IsPreviewEnabled()
	{
		return touchAreaPreview;
	}

	public Rect GetScreenTouchArea()
	{
		return screenTouchArea;
	}

	void OnGUI()
	{
		if (touchAreaPreview == true)
		{
			GUI.Box(screenTouchArea, "This is a preview of the touch area on " + gameObject.name);
		}
	}
}
