/*
 * Finds every loaded object of one Unity type with Object.FindObjectsOfType and copies the results
 * into a typed array. Each method follows the same pattern. The empty starting array is replaced
 * at once. Each element is then cast with 'as', which cannot fail because FindObjectsOfType
 * returns only the requested type. These calls search everything loaded, so they are better kept
 * out of per-frame code.
 */
using UnityEngine;

public static class GetSceneObjectsByType
{
	public static MonoBehaviour[] GetMonoBehaviours()
	{
		MonoBehaviour[] monoBehaviours;
		Object[] targetObjs = new Object[0];

		targetObjs = Object.FindObjectsOfType(typeof(MonoBehaviour)); 
		monoBehaviours = new MonoBehaviour[targetObjs.Length];

		for (int i = 0; i < targetObjs.Length; i++)
		{
			monoBehaviours[i] = targetObjs[i] as MonoBehaviour;
		}

		return monoBehaviours;
	}

	public static Camera[] GetCameras()
	{
		Camera[] cameras;
		Object[] targetObjs = new Object[0];
		
		targetObjs = Object.FindObjectsOfType(typeof(Camera)); 
		cameras = new Camera[targetObjs.Length];
		
		for (int i = 0; i < targetObjs.Length; i++)
		{
			cameras[i] = targetObjs[i] as Camera;
		}
		
		return cameras;
	}

	/// <summary>
	/// Texture2D is an asset type, so this returns textures loaded in memory rather than components
	/// attached to GameObjects.
	/// </summary>
	public static Texture2D[] GetTextures()
	{
		Texture2D[] textures;
		Object[] targetObjs = new Object[0];
		
		targetObjs = Object.FindObjectsOfType(typeof(Texture2D)); 
		textures = new Texture2D[targetObjs.Length];
		
		for (int i = 0; i < targetObjs.Length; i++)
		{
			textures[i] = targetObjs[i] as Texture2D;
		}
		
		return textures;
	}

	public static Renderer[] GetRenderers()
	{
		Renderer[] renderers;
		Object[] targetObjs = new Object[0];
		
		targetObjs = Object.FindObjectsOfType(typeof(Renderer)); 
		renderers = new Renderer[targetObjs.Length];
		
		for (int i = 0; i < targetObjs.Length; i++)
		{
			renderers[i] = targetObjs[i] as Renderer;
		}
		
		return renderers;
	}

	public static MenuBase[] GetMenuBases()
	{
		MenuBase[] menuBases;
		Object[] targetObjs = new Object[0];
		
		targetObjs = Object.FindObjectsOfType(typeof(MenuBase)); 
		menuBases = new MenuBase[targetObjs.Length];
		
		for (int i = 0; i < targetObjs.Length; i++)
		{
			menuBases[i] = targetObjs[i] as MenuBase;
		}
		
		return menuBases;
	}
}
