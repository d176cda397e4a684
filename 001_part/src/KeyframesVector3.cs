/*
 * Records Vector3 values as three aligned x, y and z keyframe axes, and reads a key back as a
 * vector.
 */
using UnityEngine;

[System.Serializable]
public class KeyframesVector3 : KeyframesBase
{
	public KeyframesVector3() : base( 3 ) {}
	
	public void AddKeyframe( Vector3 value, float time )
	{
		AddValues( time, value.x, value.y, value.z );
	}
	
	public Vector3 GetKeyframeValue( int index )
	{
		return new Vector3( GetValue( 0, index ), GetValue( 1, index ), GetValue( 2, index ) );
	}
}
