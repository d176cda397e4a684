using UnityEngine;

// The scene's frame time in real seconds, unaffected by Time.timeScale
public class TimescaleIndependent : MonoBehaviour
{
	public static TimescaleIndependent inst;
	
	public float deltaTime { get; private set; }
	
	float lastRealTime;
	
	void Awake()
	{
		inst = this;
		lastRealTime = Time.realtimeSinceStartup;
	}
	
	void Update()
	{
		deltaTime = Time.realtimeSinceStartup - lastRealTime;
		lastRealTime = Time.realtimeSinceStartup;
	}
}
