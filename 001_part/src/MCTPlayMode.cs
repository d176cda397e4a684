/// <summary>
/// How playback runs: once, looping, or ping-pong looping.
/// </summary>
public enum MCTPlayMode
{
	once,
	loop,
	pingPongLoop
}
