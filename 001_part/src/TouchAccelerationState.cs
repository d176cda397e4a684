/// <summary>
/// Touch acceleration state: idle, or touched, nothing else.
/// </summary>
public enum TouchAccelerationState
{
	idle,
	touched
}
