using UnityEngine;

public class LerpValue 
{
	float something;
	public float val {
		get	{return something;}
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

			something = value;
		}
	}
}
