using UnityEngine;

// Moves a value between start (shown) and end (hidden) along a curve over animationLength seconds.
// The curve runs from 0 to 1 in time and value; the component is enabled only while animating.
public abstract class CurveAnimationBase : MonoBehaviour
{
	public AnimationCurve curve = new AnimationCurve( new Keyframe( 0, 0 ), new Keyframe( 1, 1 ) );
	public float animationLength = 0.3f;
	public Vector3 start;
	public Vector3 end;
	
	float progress;
	CurveDirection curveDirection = CurveDirection.none;
	
	protected abstract void ApplyValue( Vector3 value );
	
	void Awake()
	{
		enabled = curveDirection != CurveDirection.none;
	}
	
	void Update()
	{
		float step = Time.deltaTime / animationLength;
		
		if( curveDirection == CurveDirection.forward )
			SetProgress( progress + step );
		else
			SetProgress( progress - step );
		
		if( progress == ( curveDirection == CurveDirection.forward ? 1 : 0 ) )
			AnimateTransform( CurveDirection.none );
	}
	
	void SetProgress( float toProgress )
	{
		progress = Mathf.Clamp01( toProgress );
		ApplyValue( start + ( end - start ) * curve.Evaluate( progress ) );
	}
	
	// forward goes to the end, backward to the start, none stops
	public void AnimateTransform( CurveDirection direction )
	{
		curveDirection = direction;
		enabled = direction != CurveDirection.none;
	}
	
	public void SnapToStart()
	{
		AnimateTransform( CurveDirection.none );
		SetProgress( 0 );
	}
	
	public void SnapToEnd()
	{
		AnimateTransform( CurveDirection.none );
		SetProgress( 1 );
	}
	
	public float GetAnimationLength()
	{
		return animationLength;
	}
	
	public float GetAnimationTimer()
	{
		return progress * animationLength;
	}
	
	public CurveDirection GetCurveDirection()
	{
		return curveDirection;
	}
}
