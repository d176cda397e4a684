// presets for CurveAnimationScale.RunAnimationScaleWizard
public enum AnimationScaleWizard
{
	buttonScale
}
