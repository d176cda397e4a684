/*
 * Drives the example frame by frame at a fixed 1/60 s step. Start resets Host, registers the Home
 * and Game build methods, loads Home and runs one frame. Press finds a named enabled collider,
 * projects its centre through the camera of the ButtonUIManager whose culling mask includes the
 * collider's layer, and sends a finger down and then up, each followed by a frame. Status gives a
 * one-line summary of game state and visible menus.
 */
using System.Collections.Generic;
using UnityEngine;

// Unity's part for the example and the tests: registers the scenes, starts Home, runs frames and moves fingers.
public static class ExampleHost
{
	public const float frameLength = 1f / 60f;

	public static void Start()
	{
		Host.Reset();
		Host.RegisterScene("Home", HomeScene.Build);
		Host.RegisterScene("Game", GameScene.Build);
		Application.LoadLevel("Home");
		Host.Frame(frameLength);
	}

	// a finger taps the object on screen: down one frame, up the next
	public static void Press(string name)
	{
		Collider target = null;
		foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
		{
			// If several enabled colliders share the name, the last one found is used.
			if (c.enabled && c.gameObject.name == name)
				target = c;
		}
		if (target == null)
		{
			Debug.Log("press: no " + name + " on screen");
			return;
		}

		Vector3 point = CameraSeeing(target.gameObject.layer).WorldToScreenPoint(target.bounds.center);
		// A point outside the screen is only logged; no touch is sent.
		if (point.x < 0 || point.x > UnityEngine.Screen.width || point.y < 0 || point.y > UnityEngine.Screen.height)
		{
			Debug.Log("press: " + name + " is off screen");
			return;
		}
		Down(0, point.x, point.y);
		Up(0);
	}

	static Camera CameraSeeing(int layer)
	{
		foreach (ButtonUIManager manager in Object.FindObjectsOfType(typeof(ButtonUIManager)))
		{
			// A bitmask test of the layer: layer 5 checks bit 1<<5 = 32.
			if ((manager.cullingMask & (1 << layer)) != 0)
				return manager.cameras[0];
		}
		return null;
	}

	public static void Down(int fingerId, float x, float y)
	{
		Host.FingerDown(fingerId, x, y);
		Host.Frame(frameLength);
	}

	public static void Up(int fingerId)
	{
		Host.FingerUp(fingerId);
		Host.Frame(frameLength);
	}

	public static void Wait(float seconds)
	{
		// Seconds are rounded to whole frames, with at least one frame: 0.5 s gives 30 frames, and
		// 0.001 s gives 1.
		for (int i = Mathf.Max(1, Mathf.RoundToInt(seconds / frameLength)); i > 0; i--)
			Host.Frame(frameLength);
	}

	public static void Screen(int width, int height)
	{
		Host.SetScreen(width, height);
		Host.Frame(frameLength);
	}

	// one line: score, best, currency, character, audio setting, bird height while a game runs, menus shown
	public static string Status()
	{
		string status = "score " + ScoreControl.currentScore + " | best " + ScoreControl.bestScore
			+ " | currency " + CurrencyControl.totalCurrencyCollected + " | character " + CharacterControl.currentCharacter
			+ " | audio " + AudioControl.currentAudioSetting;

		// The bird height is added only while both a game and a bird exist.
		if (GameControl.inst != null && BirdControl.inst != null)
			status += " | bird height " + BirdControl.inst.transform.position.y.ToString("0.0");

		List<string> shown = new List<string>();
		foreach (MenuBase menu in Object.FindObjectsOfType(typeof(MenuBase)))
		{
			if (IsShown(menu))
				shown.Add(menu.gameObject.name);
		}
		// Sorting keeps the line independent of the order FindObjectsOfType returns.
		shown.Sort();
		return status + " | menus " + (shown.Count > 0 ? string.Join(", ", shown) : "none");
	}

	static bool IsShown(MenuBase menu)
	{
		// An animated menu counts as shown when it has no guiParent. Otherwise its parent must be
		// active, and either it has no animations or the first one is not heading forward and has
		// not reached its end. A menu parked at progress 1 counts as hidden, while one sliding
		// backward at half way counts as shown.
		AnimatedMenuBase animated = menu as AnimatedMenuBase;
		if (animated != null)
			return animated.guiParent == null || (animated.guiParent.activeInHierarchy && (animated.cats.Length == 0 || animated.cats[0].GetCurveDirection() != CurveDirection.forward && animated.cats[0].GetAnimationTimer() < animated.cats[0].GetAnimationLength()));

		GUIPopup popup = menu as GUIPopup;
		if (popup != null)
			return !popup.GetIsHidden();

		// Other menus are judged by their renderer; a menu without one counts as shown.
		return menu.renderer == null || menu.renderer.enabled;
	}
}
