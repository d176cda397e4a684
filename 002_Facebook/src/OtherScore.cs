/*
 * Shows or hides a panel with a photo. Display first moves the object to a fixed height, and the
 * overload sets the photo texture before showing.
 */
using UnityEngine;

public class OtherScore : MonoBehaviour {
	
	public GameObject elements;
	public Renderer photoRenderer;
	private Material photoMaterial;
	
	public float verticalPos = -568.4917f;
	
	
	
	void Awake()
	{
		// Reading Renderer.material creates a per-renderer copy, which OnDestroy destroys.
		photoMaterial = photoRenderer.material;
		
		elements.SetActive(false);
	}
	
	public void Display()
	{
		// Only y changes; x and z keep their current values.
		transform.position = new Vector3(transform.position.x, verticalPos, transform.position.z);
		elements.SetActive(true);
	}
	
	public void Display(Texture2D image)
	{
		photoMaterial.mainTexture = image;
		Display();
	}
	
	public void Hide()
	{
		elements.SetActive(false);
	}
	
	void OnDestroy()
	{
		Destroy(photoMaterial);
	}
	
}
