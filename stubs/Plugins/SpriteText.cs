// Stand-in for EZ GUI's SpriteText: holds its text and sizes its mesh's bounds by its lines (lineHeight each),
// so the renderer's bounds grow with the text.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public string text = "";
	public float lineHeight = 1f;

	public string Text
	{
		get { return text; }
		set
		{
			text = value;
			UpdateMesh();
		}
	}

	void Awake()
	{
		UpdateMesh();
	}

	void UpdateMesh()
	{
		if( renderer == null )
			gameObject.AddComponent<MeshRenderer>();
		MeshFilter filter = GetComponent<MeshFilter>();
		if( filter == null )
			filter = gameObject.AddComponent<MeshFilter>();
		if( filter.sharedMesh == null )
			filter.sharedMesh = new Mesh();

		int lines = string.IsNullOrEmpty( text ) ? 0 : text.Split( '\n' ).Length;
		filter.sharedMesh.bounds = new Bounds( Vector3.zero, new Vector3( 0f, lines * lineHeight, 0f ) );
	}
}
