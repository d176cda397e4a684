using UnityEngine;

[System.Serializable]
public class KeyframesQuaternion : KeyframesBase
{
	public KeyframesQuaternion() : base( 4 ) {}
	
	public void AddKeyframe( Quaternion value, float time )
	{
		int last = axes[ 0 ].Count - 1;
		
		// q and -q are the same rotation: keep the sign nearest the last key so the curves interpolate the short way
		if( last >= 0 && value.x * GetValue( 0, last ) + value.y * GetValue( 1, last ) + value.z * GetValue( 2, last ) + value.w * GetValue( 3, last ) < 0 )
			value = new Quaternion( -value.x, -value.y, -value.z, -value.w );
		
		AddValues( time, value.x, value.y, value.z, value.w );
	}
	
	public Quaternion GetKeyframeValue( int index )
	{
		return new Quaternion( GetValue( 0, index ), GetValue( 1, index ), GetValue( 2, index ), GetValue( 3, index ) );
	}
}
