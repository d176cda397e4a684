/*
 * Builds per-axis curves from recorded keyframe arrays and evaluates them at a time, giving
 * position, rotation, velocity, angular velocity and numbered float values. Each Create method
 * must run before its matching Get method, because the Get methods read the stored curve arrays
 * directly. Rotation is kept as four separate component curves and is re-normalized each time it
 * is read.
 */
using UnityEngine;
using System.Collections.Generic;

// Curves built from recorded keyframes, evaluated at a time (ReplayControlObject)
public class CurveAnimations : MonoBehaviour
{
	AnimationCurve[] positionCurves;
	AnimationCurve[] rotationCurves;
	AnimationCurve[] velocityCurves;
	AnimationCurve[] angularVelocityCurves;
	List<AnimationCurve> floatVariablesCurves = new List<AnimationCurve>();
	
	public void CreatePositionCurves( Keyframe[] x, Keyframe[] y, Keyframe[] z, float smoothWeight )
	{
		positionCurves = CreateCurves( smoothWeight, x, y, z );
	}
	
	public void CreateRotationCurves( Keyframe[] x, Keyframe[] y, Keyframe[] z, Keyframe[] w, float smoothWeight )
	{
		rotationCurves = CreateCurves( smoothWeight, x, y, z, w );
	}
	
	public void CreateVelocityCurves( Keyframe[] x, Keyframe[] y, Keyframe[] z, float smoothWeight )
	{
		velocityCurves = CreateCurves( smoothWeight, x, y, z );
	}
	
	public void CreateAngularVelocityCurves( Keyframe[] x, Keyframe[] y, Keyframe[] z, float smoothWeight )
	{
		angularVelocityCurves = CreateCurves( smoothWeight, x, y, z );
	}
	
	public void CreateFloatVariablesCurves( int id, Keyframe[] keys, float smoothWeight )
	{
		// Pads the list with nulls so that any id can be assigned directly. Ids that are never
		// created stay null.
		while( floatVariablesCurves.Count <= id )
			floatVariablesCurves.Add( null );
		
		// One keyframe array yields a one-element curve array, and that element is taken.
		floatVariablesCurves[ id ] = CreateCurves( smoothWeight, keys )[ 0 ];
	}
	
	AnimationCurve[] CreateCurves( float smoothWeight, params Keyframe[][] keys )
	{
		AnimationCurve[] curves = new AnimationCurve[ keys.Length ];
		
		for( int i = 0; i < keys.Length; i++ )
		{
			curves[ i ] = new AnimationCurve( keys[ i ] );
			
			// Smooths every key with the same weight, so each curve passes through its recorded
			// values with eased tangents.
			for( int k = 0; k < keys[ i ].Length; k++ )
				curves[ i ].SmoothTangents( k, smoothWeight );
		}
		
		return curves;
	}
	
	Vector3 Evaluate( AnimationCurve[] curves, float time )
	{
		return new Vector3( curves[ 0 ].Evaluate( time ), curves[ 1 ].Evaluate( time ), curves[ 2 ].Evaluate( time ) );
	}
	
	public Vector3 GetPosition( float time )
	{
		return Evaluate( positionCurves, time );
	}
	
	public Quaternion GetRotation( float time )
	{
		Vector3 xyz = Evaluate( rotationCurves, time );
		float w 	= rotationCurves[ 3 ].Evaluate( time );
		// Each component is interpolated on its own, so the result is generally not unit length.
		// For example, (0,0,0.5,0.5) has size 0.707 and becomes (0,0,0.707,0.707).
		float size 	= Mathf.Sqrt( xyz.x * xyz.x + xyz.y * xyz.y + xyz.z * xyz.z + w * w );
		
		// A zero-length quaternion cannot be divided by its size, so identity is returned instead.
		if( size == 0 )
			return Quaternion.identity;
		
		return new Quaternion( xyz.x / size, xyz.y / size, xyz.z / size, w / size );
	}
	
	public Vector3 GetVelocity( float time )
	{
		return Evaluate( velocityCurves, time );
	}
	
	public Vector3 GetAngularVelocity( float time )
	{
		return Evaluate( angularVelocityCurves, time );
	}
	
	public float GetFloatVariable( int id, float time )
	{
		return floatVariablesCurves[ id ].Evaluate( time );
	}
}
