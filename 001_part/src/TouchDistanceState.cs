/// <summary>
/// Touch distance state: idle, or touched, nothing else.
/// </summary>
public enum TouchDistanceState
{
	idle,
	touched
}
