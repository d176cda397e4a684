/*
 * Splits a delimited text, taken from a TextAsset or else a PlayerPrefs string, into an editable
 * string array, and can join that array back into the same PlayerPrefs key.
 */
using UnityEngine;

public class ImportTextInfo : MonoBehaviour
{
		public TextAsset textAsset;
		public string playerPrefName;
		public string[] textStrings;
		public bool onAwake = true;
		public string delimiter = "|";
		public bool trimStrings = true;
		// Use this for initialization
		public virtual void Awake ()
		{
				if (onAwake)
						ImportString();
		}

		public void ImportString()
		{
				// The TextAsset takes priority over the PlayerPrefs key; with neither set,
				// textStrings keeps its previous contents.
				if(textAsset != null)
						ImportString(textAsset.text);
				else if(playerPrefName.Length > 0)
						ImportString(PlayerPrefs.GetString(playerPrefName));
		}

		public void ImportString(string unseparatedString)
		{			
				// Only the first character of delimiter splits; e.g. "a | b" with "|" gives "a "
				// and " b", trimmed to "a" and "b" below.
				textStrings = unseparatedString.Split (delimiter[0]);

				for (int i=0; i<textStrings.Length && trimStrings; i++)
				{
						textStrings [i] = textStrings [i].Trim ();
				}
		}

		public string Get(int index)
		{
				return textStrings [index];
		}
		
		public int GetTotal()
		{
				return textStrings.Length;
		}

		public void UpdateValue(int index, string value)
		{
				UpdateValue(index, value, true);
		}
	
		public void UpdateValue(int index, string value, bool writeToDisc)
		{
				textStrings [index] = value.ToString ();
		
				if (writeToDisc)
						WriteToDisc();
		}

		public void WriteToDisc()
		{
				if (playerPrefName.Length>0)
				{
					string writeString = string.Empty;
					
					// Joins with the full delimiter and no trailing one, so ["a","b"] becomes
					// "a|b".
					for(int i=0; i<textStrings.Length; i++)
					{
						writeString+=textStrings[i];
								
						if(i!= textStrings.Length-1)
							writeString += delimiter;
					}
					
					PlayerPrefs.SetString(playerPrefName, writeString);				
				}
				else
				{
					Debug.LogWarning("You must supply a PlayerPref name to write to disc!");
				}
		}
}
