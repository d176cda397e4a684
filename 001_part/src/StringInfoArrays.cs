/*
 * Extends the delimited import into a table: each entry is split again on refineDelimiter into a
 * row of trimmed cells. Cells can be read, edited and searched by column, and WriteToDisc joins
 * the rows back into one PlayerPrefs string.
 */
using UnityEngine;

public class StringInfoArrays : ImportTextInfo
{
		public StringArray[] stringArrays;
		public bool initializePlayerPref = false;

		public string refineDelimiter = "~";

		public override void Awake()
		{
				if (onAwake)
				{
						ImportString();
						// Rows are built from textStrings, so this must follow ImportString; with
						// onAwake false both calls are left to the caller.
						CreateStringInfoArray();
				}
		}

		public void CreateStringInfoArray()
		{
				stringArrays = new StringArray[textStrings.Length];

				for (int i=0; i<textStrings.Length; i++)
				{
						// E.g. "Ann ~ 12 | Bob ~ 7" becomes rows ["Ann","12"] and ["Bob","7"];
						// cells are trimmed regardless of trimStrings.
						string[] refinedStrings = textStrings[i].Split (refineDelimiter[0]);

						for (int j=0; j<refinedStrings.Length; j++)
						{
								refinedStrings [j] = refinedStrings [j].Trim ();
						}
						stringArrays [i] = new StringArray (refinedStrings);
				}
		}

		public StringArray GetStringArray(int index)
		{
			return stringArrays[index];
		}

		public string GetValue(int index, int valueIndex)
		{
				return stringArrays [index].strings [valueIndex];
		}

		public int GetTotalStringArrays()
		{
				return stringArrays.Length;
		}

		public void UpdateValue(int row, int column, string value, bool writeToDisc)
		{
				stringArrays [row].SetString (column, value);

				if (writeToDisc)
						WriteToDisc();
		}

		/// <summary>
		/// Hides rather than overrides the base method, so the two-argument base UpdateValue still
		/// writes the flat textStrings instead of these rows.
		/// </summary>
		public void WriteToDisc()
		{

				if (playerPrefName.Length > 0)
				{
						string writeString = string.Empty;

						for (int i=0; i<stringArrays.Length; i++)
						{

								for (int x=0; x<stringArrays[i].strings.Length; x++)
								{
										writeString += stringArrays [i].strings [x];
										if (x != stringArrays [i].strings.Length - 1)
												writeString += refineDelimiter;
								}
				
								if (i != stringArrays.Length - 1)
										writeString += delimiter;
						}	
	
						PlayerPrefs.SetString (playerPrefName, writeString);
				}
				else
				{
						Debug.LogWarning ("You must supply a PlayerPref name to write to disc!");
				}
		}

		public bool ColumnContains(int column, string compareString)
		{
				for (int i=0; i<stringArrays.Length; i++)
				{
						// A row shorter than column throws instead of being skipped.
						if (stringArrays [i].strings [column] == compareString)
								return true;
				}
	
				return false;
		}
}

[System.Serializable]
public class StringArray
{
		public StringArray(string[] inStringArray)
		{
				// Keeps the passed array itself, so SetString writes into the caller's array.
				_strings = inStringArray;
		}

		private string[] _strings;

		public string[] strings
		{
				get { return _strings;}
		}

		public void SetString(int stringIndex, string setString)
		{
				_strings [stringIndex] = setString;
		}
}
