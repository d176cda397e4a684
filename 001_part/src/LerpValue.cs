/*
 * Stores a float clamped into 0 to 1 on each set, so 1.4 becomes 1.
 */
using UnityEngine;

public class LerpValue 
{
	float clampedValue;
	public float val {
		get	{return clampedValue;}
		set
		{
			if (value < 0)
			{
				value = 0;
			}
			if (value > 1)
			{
				value = 1;
			}

			clampedValue = value;
		}
	}
}
