// Stand-in for the GAF runtime's movie clip: counts frames (1..framesCount) over scaled time by fps and wrapMode,
// inits its GAFTransform children on Start and hands each its state for the current frame.
using UnityEngine;

public class GAFMovieClip : MonoBehaviour
{
	public float fps = 30f;
	public int framesCount = 1;
	public GAFWrapMode wrapMode = GAFWrapMode.Loop;
	public GAFSettings settings = new GAFSettings();
	public GAFElement[] elements;	// one per GAFTransform child, in child order
	public GAFState[] states;		// frame f (from 0), child c: states[ f * children + c ]

	GAFTransform[] parts;
	float time;

	void Start()
	{
		parts = GetComponentsInChildren<GAFTransform>();
		GAFAtlas atlas = new GAFAtlas();
		for( int i = 0; i < parts.Length; i++ )
		{
			parts[ i ].movieClip = this;
			parts[ i ].atlas = atlas;
			parts[ i ].element = elements != null && i < elements.Length ? elements[ i ] : new GAFElement();
			parts[ i ].Init();
		}
		ShowFrame( true );
	}

	void Update()
	{
		time += Time.deltaTime;
		ShowFrame( false );
	}

	public int getCurrentFrameNumber()
	{
		int frame = (int)( time * fps );
		if( wrapMode == GAFWrapMode.Loop )
			frame %= framesCount;
		else
			frame = Mathf.Min( frame, framesCount - 1 );
		return frame + 1;
	}

	void ShowFrame( bool force )
	{
		int first = ( getCurrentFrameNumber() - 1 ) * parts.Length;
		for( int i = 0; i < parts.Length; i++ )
		{
			if( states != null && first + i < states.Length )
				parts[ i ].UpdateTransform( states[ first + i ], force );
		}
	}
}
