/*
 * Sets this Renderer's main texture to the entry at the given index.
 */
using UnityEngine;

public class TextureAssigner : MonoBehaviour {
	public Texture2D[] textures;

	public void AssignTexture(int id)
	{
		renderer.material.mainTexture = textures[id];
	}
}
