/*
 * Builds a texture of the given size filled with one colour; Apply uploads the pixels so it can be
 * used right away.
 */
using UnityEngine;

public class fcTextureUtil
{
	public static Texture2D CreateColorTexture( int iWidthSize, int iHeightSize, Color color )
	{
		Texture2D	texture	= new Texture2D( iWidthSize, iHeightSize );
		for( int iHeight = 0; iHeight < texture.height; ++iHeight )
		{
			for( int iWidth = 0; iWidth < texture.width; ++iWidth )
			{
				texture.SetPixel( iWidth, iHeight, color );
			}
		}

		texture.Apply();
		return texture;
	}
}
