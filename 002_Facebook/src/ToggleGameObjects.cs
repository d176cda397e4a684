/*
 * Activates only objects[index]; an out-of-range index deactivates them all.
 */
using UnityEngine;

public class ToggleGameObjects : MonoBehaviour
{
	public GameObject[] objects;

	public void EnableObject( int index )
	{
		for( int i = 0; i < objects.Length; i++ )
			objects[ i ].SetActive( i == index );
	}
}
