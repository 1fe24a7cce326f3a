// Stand-in for 2D Toolkit (tk2d): the sprite base that tk2dSprite and tk2dTiledSprite share (colour, sprite id, the name-to-id table).
using System.Collections.Generic;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	// One table for every sprite: a name gets the next id the first time anyone asks for it. Id 0 is
	// blank art, what a sprite shows until something sets it.
	static readonly Dictionary<string, int> spriteIds = new Dictionary<string, int> { { "", 0 } };

	public Color color = Color.white;
	public int spriteId;

	// The real sprite draws through a Renderer on its object, so bring one along.
	protected void Awake ()
	{
		if (GetComponent<Renderer>() == null)
			gameObject.AddComponent<Renderer>();
	}

	public int GetSpriteIdByName (string name)
	{
		int id;
		if (!spriteIds.TryGetValue(name, out id))
		{
			id = spriteIds.Count;
			spriteIds[name] = id;
		}
		return id;
	}

	// The name of the sprite shown, for the host to print.
	public string CurrentSpriteName
	{
		get
		{
			foreach (KeyValuePair<string, int> pair in spriteIds)
				if (pair.Value == spriteId) return pair.Key;
			return null;
		}
	}

	public void SetSprite (string spriteName)
	{
		spriteId = GetSpriteIdByName(spriteName);
	}
}
