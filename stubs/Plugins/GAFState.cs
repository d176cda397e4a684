// Stand-in for the GAF runtime's object state: an element's place (Tx, Ty, ZOrder) and matrix (A, B, C, D) in a frame.
using System;

[Serializable]
public class GAFState
{
	public float Tx;
	public float Ty;
	public float ZOrder;
	public float A = 1f;
	public float B;
	public float C;
	public float D = 1f;
}
