// Stands in for Unity's engine (UnityEngine): input, time, screen, player prefs, debug log, application, keyboard, GUI.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public int fingerId { get; internal set; }
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	// fingers come from the host; the mouse follows the first finger down, as on a phone
	public static class Input
	{
		class Finger
		{
			public int id;
			public Vector2 position, last;
			public bool began = true, lifted, canceled, ended;
		}

		static List<Finger> fingers = new List<Finger>();
		static Touch[] current = new Touch[0];
		static int mouseFinger = -1;
		static bool held, down, up;
		static Vector3 mouse;

		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static int touchCount { get { return current.Length; } }

		public static Touch GetTouch(int index)
		{
			return current[index];
		}

		internal static void FingerDown(int id, float x, float y)
		{
			Finger f = fingers.Find(g => g.id == id && !g.lifted);
			if (f == null)
				fingers.Add(f = new Finger { id = id, last = new Vector2(x, y) });
			f.position = new Vector2(x, y);
		}

		internal static void FingerUp(int id, bool canceled)
		{
			Finger f = fingers.Find(g => g.id == id && !g.lifted);
			if (f != null)
			{
				f.lifted = true;
				f.canceled = canceled;
			}
		}

		internal static void Clear()
		{
			fingers.Clear();
			current = new Touch[0];
			mouseFinger = -1;
			held = down = up = false;
			mouse = Vector3.zero;
		}

		// at the start of each frame: the touches' phases and the mouse buttons for this frame
		internal static void NextFrame()
		{
			fingers.RemoveAll(f => f.ended);
			down = up = false;
			List<Touch> list = new List<Touch>();
			foreach (Finger f in fingers)
			{
				TouchPhase phase = f.position == f.last ? TouchPhase.Stationary : TouchPhase.Moved;
				if (f.began)
				{
					f.began = false;
					phase = TouchPhase.Began;
					if (mouseFinger < 0)
					{
						mouseFinger = f.id;
						down = held = true;
					}
				}
				else if (f.lifted)
				{
					f.ended = true;
					phase = f.canceled ? TouchPhase.Canceled : TouchPhase.Ended;
				}
				if (f.id == mouseFinger)
				{
					mouse = f.position;
					if (f.ended)
					{
						mouseFinger = -1;
						held = false;
						up = true;
					}
				}
				list.Add(new Touch { fingerId = f.id, position = f.position, phase = phase });
				f.last = f.position;
			}
			current = list.ToArray();
		}
	}

	public static class Time
	{
		public static float timeScale { get; set; } = 1f;
		public static float deltaTime { get; internal set; }
		public static float time { get { return (float)Host.time; } }
		public static float realtimeSinceStartup { get { return (float)Host.realtime; } }
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 640;
		public static int height { get; internal set; } = 960;
	}

	public enum ScreenOrientation
	{
		Unknown,
		Portrait,
		PortraitUpsideDown,
		LandscapeLeft,
		LandscapeRight,
		AutoRotation,
		Landscape = 3
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in this dictionary for the life of the process, while Unity writes
		/// PlayerPrefs to persistent storage.
		/// </summary>
		static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			object v;
			return prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			object v;
			return prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Out.WriteLine(message); }
		public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Out.WriteLine("Error: " + message); }
		/// <summary>
		/// The body is empty here, so nothing pauses; in Unity this call pauses play mode in the
		/// editor.
		/// </summary>
		public static void Break() { }
	}

	public static class Application
	{
		/// <summary>
		/// This is always true here, whereas in Unity it is false when code runs in the editor
		/// outside play mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }
		public static void LoadLevel(string name) { Host.Load(name, false); }
		public static void LoadLevelAdditive(string name) { Host.Load(name, true); }
	}

	public enum TouchScreenKeyboardType
	{
		Default,
		ASCIICapable,
		NumbersAndPunctuation,
		URL,
		NumberPad,
		PhonePad,
		NamePhonePad,
		EmailAddress
	}

	// the host (or a test) types into the keyboard last opened and sets done
	public class TouchScreenKeyboard
	{
		public static TouchScreenKeyboard lastOpened;

		public string text { get; set; }
		public bool active { get; set; }
		public bool done { get; set; }

		/// <summary>
		/// The keyboard type is ignored and nothing appears on screen; Unity opens the platform
		/// keyboard with that layout.
		/// </summary>
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default)
		{
			return lastOpened = new TouchScreenKeyboard { text = text ?? "", active = true };
		}
	}

	public static class GUI
	{
		/// <summary>
		/// This draws nothing, whereas Unity draws the box when it is called from OnGUI.
		/// </summary>
		public static void Box(Rect position, string text) { }
	}
}
