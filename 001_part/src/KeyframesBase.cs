/*
 * Holds one keyframe list per axis. Subclasses add one value per axis at a shared time, so all
 * lists keep the same length, and index k is the same instant on every axis.
 */
using UnityEngine;
using System.Collections.Generic;

// Keyframes recorded per axis, at the same times on every axis
[System.Serializable]
public abstract class KeyframesBase
{
	protected List<Keyframe>[] axes;
	
	protected KeyframesBase( int axisCount )
	{
		axes = new List<Keyframe>[ axisCount ];
		
		for( int i = 0; i < axisCount; i++ )
			axes[ i ] = new List<Keyframe>();
	}
	
	protected void AddValues( float time, params float[] values )
	{
		// values needs at least one entry per axis.
		for( int i = 0; i < axes.Length; i++ )
			axes[ i ].Add( new Keyframe( time, values[ i ] ) );
	}
	
	protected float GetValue( int axis, int index )
	{
		return axes[ axis ][ index ].value;
	}
	
	public Keyframe[] GetKeyframes( int axis )
	{
		return axes[ axis ].ToArray();
	}
	
	public void RemoveAllKeyframesOverTime( float time )
	{
		for( int i = 0; i < axes.Length; i++ )
			axes[ i ].RemoveAll( key => key.time > time );
	}
}
