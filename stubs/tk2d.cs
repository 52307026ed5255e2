// Replacement for the 2D Toolkit plug-in (tk2d): sprites from sprite collections, an animated
// sprite and text meshes. Only what the game's scripts call, and the fields a scene sets.
using System;
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
	public string spriteCollectionName = "";
	public Material[] materials = new Material[0];
	public Texture[] textures = new Texture[0];
	/// <summary>The names of the collection's sprites, by sprite id.</summary>
	public string[] spriteNames = new string[0];
}

public class tk2dBaseSprite : MonoBehaviour
{
	public tk2dSpriteCollectionData collection;
	public int spriteId;
	public Color color = Color.white;

	/// <summary>-1 when the collection has no sprite of that name.</summary>
	public int GetSpriteIdByName(string name)
	{
		return collection == null ? -1 : Array.IndexOf(collection.spriteNames, name);
	}

	public void SwitchCollectionAndSprite(tk2dSpriteCollectionData newCollection, int newSpriteId)
	{
		collection = newCollection;
		spriteId = newSpriteId;
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dAnimatedSprite : tk2dSprite
{
	/// <summary>Nothing is drawn, so there are no frames to show.</summary>
	public void Play() { }
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;

	/// <summary>Nothing is drawn, so there is no mesh to rebuild.</summary>
	public void Commit() { }
}

public class tk2dMultiFontTextMesh : MonoBehaviour
{
	public string text = "";

	/// <summary>Nothing is drawn, so there is no mesh to rebuild.</summary>
	public void Commit() { }
}
