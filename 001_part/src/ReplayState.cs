/// <summary>
/// Replay states: idle, recording, playing or rewinding.
/// </summary>
public enum ReplayState
{
	idle,
	recording,
	playing,
	rewinding
}
