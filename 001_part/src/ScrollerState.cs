/// <summary>
/// Scroller states, from idle and touch to lerping and inactive.
/// </summary>
public enum ScrollerState
{
	idle,
	awaitingInput,
	touched,
	userScrolling,
	afterTouch,
	afterTouchThenEnd,
	lerpingToTargetPos,
	lerpToTargetThenEnd,
	inactive
}
