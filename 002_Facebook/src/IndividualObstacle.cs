/*
 * Switches all of an obstacle's pillar objects on or off together.
 */
using UnityEngine;

public class IndividualObstacle : MonoBehaviour {

	public GameObject[] physicalPillars;
	
		
	public void Enable(bool enable)
	{
		foreach(GameObject go in physicalPillars)
		{
			go.SetActive(enable);
		}
	}

}
