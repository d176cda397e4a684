// Stand-in for the GAF runtime's GAFAnimationBehaviour: the clip, element, atlas and state a GAF part works with.
using UnityEngine;

public class GAFAnimationBehaviour : MonoBehaviour
{
	public GAFMovieClip movieClip;
	public GAFElement element;
	public GAFAtlas atlas;
	public GAFState currentState = new GAFState();

	public virtual void Init()
	{
	}

	public void setCurrentState( GAFState state )
	{
		currentState = state;
	}
}
