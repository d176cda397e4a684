// Stand-in for the GAF runtime's clip settings: pixels per unit, content scale factor (csf) and scale.
using System;

[Serializable]
public class GAFSettings
{
	public float pixelsPerUnit = 100f;
	public float csf = 1f;
	public float scale = 1f;
}
