using UnityEngine;

[System.Serializable]
public class DifficultyData {

	//inspector data
	public bool forceMaxDifficulty;

	public float maxDifficultyValue;
	public float difficultyIncrement;
	public int eventsPerIncrement;

	public bool multiplyIncrementOnIncrease;
	public float multiplyAmount;

	//calculated values
	float _currentDifficultyValue;
	/// <summary>
	/// forceMaxDifficulty overrides the result without touching the stored value.
	/// </summary>
	public float currentDifficultyValue {
		get {
			if (forceMaxDifficulty)
				return maxDifficultyValue;
			else
				return _currentDifficultyValue;
		}
	}

	int currentDifficultyLevelEvents;

	//increment difficulty after each event
	//this data structure wasn't created for a difficulty per _object_
	//just per _events_
	public void EventOccured () {

		currentDifficultyLevelEvents++;

		// With eventsPerIncrement at 0 or below, every event raises difficulty.
		if (currentDifficultyLevelEvents >= eventsPerIncrement) {
			IncreaseDifficulty ();
		}
	}

	/// <summary>
	/// The value is clamped to 0..max. For example, increment 0.1 with multiplyAmount 2 gives 0.1,
	/// 0.3, 0.7. The increment keeps growing after the cap is reached.
	/// </summary>
	public void IncreaseDifficulty () {

		currentDifficultyLevelEvents = 0;

		//apply increment
		_currentDifficultyValue += difficultyIncrement;

		//cap within max value
		_currentDifficultyValue = Mathf.Clamp (_currentDifficultyValue, 0, maxDifficultyValue);

		if (multiplyIncrementOnIncrease) {
			difficultyIncrement *= multiplyAmount;
		}
	}
}
