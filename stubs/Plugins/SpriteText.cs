// Stand-in for EZ GUI's SpriteText: holds its text and sizes its mesh's bounds by its lines (lineHeight each,
// long lines wrapped every charsPerLine characters when that is set), so the renderer's bounds grow with the text.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public string text = "";
	public float lineHeight = 1f;
	public int charsPerLine;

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

		int lines = 0;
		if( !string.IsNullOrEmpty( text ) )
		{
			foreach( string line in text.Split( '\n' ) )
				lines += charsPerLine > 0 ? Mathf.Max( 1, Mathf.CeilToInt( line.Length / (float)charsPerLine ) ) : 1;
		}
		filter.sharedMesh.bounds = new Bounds( Vector3.zero, new Vector3( 0f, lines * lineHeight, 0f ) );
	}
}
