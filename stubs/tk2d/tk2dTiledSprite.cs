// Stand-in for 2D Toolkit (tk2d): tk2dTiledSprite, a sprite tiled over a width and height.
using UnityEngine;

public class tk2dTiledSprite : tk2dBaseSprite
{
	public Vector2 dimensions = new Vector2(50, 50);
}
