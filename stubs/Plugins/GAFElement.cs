// Stand-in for the GAF runtime's atlas element data: where an element's image sits in the atlas, in pixels.
using System;

[Serializable]
public class GAFElement
{
	public float Scale = 1f;
	public float PivotX = 32f;
	public float PivotY = 32f;
	public float Width = 64f;
	public float Height = 64f;
	public float X;
	public float Y;
}
