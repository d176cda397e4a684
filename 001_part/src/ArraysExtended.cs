/*
 * Null-slot helpers for Unity object arrays: a fullness check, and the first or last filled index.
 * Both index helpers return -1 when the array is empty or every slot is null.
 */
using UnityEngine;

public static class ArraysExtended 
{
	public static bool IsArrayFull (Object[] objects)
	{
		foreach(Object o in objects)
		{
			if (o == null)
			{
				return false;
			}

			Debug.Log(o.name);
		}
		return true;
	}

	public static int GetHighestObjectIndex (Object[] objects)
	{
		for (int i = objects.Length - 1; i > -1; i--)
		{
			if (objects[i] != null)
			{
				return i;
			}
		}
		return -1;
	}

	public static int GetLowestObjectIndex (Object[] objects)
	{
		for (int i = 0; i < objects.Length; i++)
		{
			if (objects[i] != null)
			{
				return i;
			}
		}
		return -1;
	}
}
