/*
 * Opens the on-screen keyboard and mirrors its text into a SpriteText each frame. When the
 * keyboard reports done, it raises ClosedKeyboardEvent with that text and disables itself.
 */
using UnityEngine;

public class TextInputField : MonoBehaviour
{
		public delegate void TextInputAction (string inputText);

		public event TextInputAction ClosedKeyboardEvent;

		public SpriteText inputSpriteText;

		private TouchScreenKeyboard keyboard;
		
		private bool isLocked = false;

		public void Display()
		{
				// While locked no keyboard opens, yet the component is enabled and Update does
				// nothing.
				if (!isLocked)
						keyboard = TouchScreenKeyboard.Open (string.Empty, TouchScreenKeyboardType.Default);

				enabled = true;
		}
	
		void Update ()
		{
				UpdateInputText ();
		}

		void UpdateInputText ()
		{
				if (keyboard != null)
				{
						// Text is copied only while the keyboard is active and differs; the event
						// reads the SpriteText.
						if (keyboard.active && inputSpriteText.text != keyboard.text)
							inputSpriteText.Text = keyboard.text;

						if (keyboard.done)
						{
								keyboard = null;
								ClosedKeyboard ();
								enabled = false;
						}
				}
		}

		public void ClosedKeyboard ()
		{
				if (ClosedKeyboardEvent != null)
						ClosedKeyboardEvent (inputSpriteText.text);
		}

		public string GetInputString ()
		{
				return inputSpriteText.text;
		}

		public bool IsDisplayingKeyboard()
		{
				if (keyboard != null)
						return keyboard.active;

				return false;
		}

		public void LockKeyboard (bool locked)
		{
				isLocked = locked;
		}

		public void SetDisplayString(string s)
		{
				inputSpriteText.Text = s;
		}
}
