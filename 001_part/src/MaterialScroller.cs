/*
 * Scrolls this Renderer's main texture offset by offsetSpeed units per second while the component
 * is enabled.
 */
using UnityEngine;

public class MaterialScroller : MonoBehaviour 
{
	public bool atStart;
	Material thisMaterial;

	public Vector2 offsetSpeed;


	void Awake()
	{
	
		// Reading renderer.material gives this object its own material instance, which OnDestroy
		// destroys so it does not linger.
		thisMaterial = renderer.material;
		Enable(atStart);
	}

	public void Enable(bool enable)
	{
		enabled = enable;
	}

	void Update () 
	{
		Vector2 offset = thisMaterial.mainTextureOffset;
		thisMaterial.mainTextureOffset = new Vector2(offsetSpeed.x * Time.deltaTime + offset.x, offsetSpeed.y * Time.deltaTime + offset.y);

	}

	void OnDestroy()
	{
		Destroy(thisMaterial);
	}
}
