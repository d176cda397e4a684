// Stand-in for the GAF runtime's texture atlas: the art is a blank placeholder texture.
using UnityEngine;

public class GAFAtlas
{
	Texture2D texture;

	public Texture2D GetTexture( float csf )
	{
		if( texture == null )
			texture = new Texture2D( 256, 256 );
		return texture;
	}
}
