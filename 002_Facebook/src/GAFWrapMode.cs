using UnityEngine;

/// <summary>
/// Indicating whether the animation restarts from the beginning
/// when it reaches the end of the AnimationClip.
/// </summary>
public enum GAFWrapMode
{
	/// <summary>
	/// Explicit values keep Once and Loop numbers fixed if reordered.
	/// </summary>
	Once = 0,
	Loop = 1,
}
