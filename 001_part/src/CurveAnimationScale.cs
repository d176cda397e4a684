using UnityEngine;

// Scales its transform between the start and end local scales
public class CurveAnimationScale : CurveAnimationBase
{
	protected override void ApplyValue( Vector3 value )
	{
		transform.localScale = value;
	}
	
	public void RunAnimationScaleWizard( AnimationScaleWizard wizard )
	{
		if( wizard == AnimationScaleWizard.buttonScale )
		{
			start 			= transform.localScale;
			end 			= transform.localScale * 0.9f;
			animationLength = 0.1f;
		}
	}
}
