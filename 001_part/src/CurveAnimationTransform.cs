using UnityEngine;

// Slides its transform between the start and end local positions
public class CurveAnimationTransform : CurveAnimationBase
{
	protected override void ApplyValue( Vector3 value )
	{
		transform.localPosition = value;
	}
}
