// Stand-in for 2D Toolkit sprites (tk2dBaseSprite, tk2dSprite, tk2dSpriteCollectionData, tk2dSpriteDefinition, tk2dTextMesh, tk2dUITime), written from this game's calls.
using System;
using UnityEngine;

[Serializable]
public class tk2dSpriteDefinition
{
	public string name = string.Empty;
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
	public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];

	// -1 when no definition has that name.
	public int GetSpriteIdByName(string name)
	{
		for (int i = 0; i < spriteDefinitions.Length; i++)
		{
			if (spriteDefinitions[i] != null && spriteDefinitions[i].name == name)
			{
				return i;
			}
		}
		return -1;
	}

	public bool IsValidSpriteId(int id)
	{
		return id >= 0 && id < spriteDefinitions.Length;
	}
}

// Stores what is set. FlipX is the sign of scale.x, as in tk2d. A sprite name that its collection
// lacks (or with no collection) is kept as a definition of its own, so CurrentSprite.name reads it back.
// As in tk2d, a sprite draws through the MeshRenderer it requires.
[RequireComponent(typeof(MeshRenderer))]
public class tk2dBaseSprite : MonoBehaviour
{
	[SerializeField]
	tk2dSpriteCollectionData collection;
	public int spriteId;
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;
	[SerializeField]
	tk2dSpriteDefinition ownDefinition = new tk2dSpriteDefinition();

	public bool FlipX
	{
		get { return scale.x < 0f; }
		set { scale.x = value ? -Mathf.Abs(scale.x) : Mathf.Abs(scale.x); }
	}

	public tk2dSpriteDefinition CurrentSprite
	{
		get { return collection != null && collection.IsValidSpriteId(spriteId) ? collection.spriteDefinitions[spriteId] : ownDefinition; }
	}

	public int GetSpriteIdByName(string name)
	{
		return collection != null ? collection.GetSpriteIdByName(name) : -1;
	}

	public bool SetSprite(string spriteName)
	{
		int id = GetSpriteIdByName(spriteName);
		spriteId = id;
		if (id < 0)
		{
			ownDefinition = new tk2dSpriteDefinition { name = spriteName };
		}
		return id >= 0;
	}

	public void SetSprite(tk2dSpriteCollectionData newCollection, int newSpriteId)
	{
		collection = newCollection;
		spriteId = newSpriteId;
	}

	public bool SetSprite(tk2dSpriteCollectionData newCollection, string spriteName)
	{
		collection = newCollection;
		return SetSprite(spriteName);
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = string.Empty;

	// Nothing to rebuild: the text is stored as set.
	public void Commit()
	{
	}
}

public static class tk2dUITime
{
	public static float deltaTime
	{
		get { return Time.unscaledDeltaTime; }
	}
}
