/*
 * Turns off this GameObject's Renderer in Start, hiding it while its scripts keep running.
 */
using UnityEngine;

public class HideRendererOnStart : MonoBehaviour 
{
	void Start () {
		renderer.enabled = false;
	}
}
