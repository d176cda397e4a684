/*
 * Swaps this Renderer's material for the entry at the given index.
 */
using UnityEngine;

public class MaterialAssigner : MonoBehaviour {
	public Material[] materials;

	public void SetRendererMaterial(int materialIndex)
	{
		renderer.material = materials[materialIndex];
	}
}
