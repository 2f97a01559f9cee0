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

	public int Count
	{
		get { return spriteDefinitions.Length; }
	}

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
	[SerializeField]
	int _spriteId;
	[SerializeField]
	Color _color = Color.white;
	[SerializeField]
	Vector3 _scale = Vector3.one;
	[SerializeField]
	tk2dSpriteDefinition ownDefinition = new tk2dSpriteDefinition();

	public tk2dSpriteCollectionData Collection
	{
		get { return collection; }
		set { collection = value; }
	}

	public int spriteId
	{
		get { return _spriteId; }
		set { _spriteId = value; }
	}

	public Color color
	{
		get { return _color; }
		set { _color = value; }
	}

	public Vector3 scale
	{
		get { return _scale; }
		set { _scale = value; }
	}

	public bool FlipX
	{
		get { return _scale.x < 0f; }
		set { _scale.x = value ? -Mathf.Abs(_scale.x) : Mathf.Abs(_scale.x); }
	}

	public bool FlipY
	{
		get { return _scale.y < 0f; }
		set { _scale.y = value ? -Mathf.Abs(_scale.y) : Mathf.Abs(_scale.y); }
	}

	public tk2dSpriteDefinition CurrentSprite
	{
		get { return collection != null && collection.IsValidSpriteId(_spriteId) ? collection.spriteDefinitions[_spriteId] : ownDefinition; }
	}

	public int GetSpriteIdByName(string name)
	{
		return collection != null ? collection.GetSpriteIdByName(name) : -1;
	}

	public void SetSprite(int newSpriteId)
	{
		_spriteId = newSpriteId;
	}

	public bool SetSprite(string spriteName)
	{
		int id = GetSpriteIdByName(spriteName);
		_spriteId = id;
		if (id < 0)
		{
			ownDefinition = new tk2dSpriteDefinition { name = spriteName };
		}
		return id >= 0;
	}

	public void SetSprite(tk2dSpriteCollectionData newCollection, int newSpriteId)
	{
		collection = newCollection;
		_spriteId = newSpriteId;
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
	[SerializeField]
	string _text = string.Empty;
	public Color color = Color.white;

	public string text
	{
		get { return _text; }
		set { _text = value; }
	}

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
