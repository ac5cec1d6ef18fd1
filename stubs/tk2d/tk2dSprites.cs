// Stand-in for 2D Toolkit (tk2d) sprites and sprite collections, written for this project: they keep sprite names, colours and sizes; nothing is drawn.
using System;
using UnityEngine;

public class tk2dSpriteDefinition
{
	public string name = "";

	public Bounds GetBounds()
	{
		return new Bounds(Vector3.zero, new Vector3(1f, 1f, 0f));
	}
}

// A collection learns the names asked of it: an unknown name gets the next id.
public class tk2dSpriteCollectionData : MonoBehaviour
{
	public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];

	internal int IdFor(string name)
	{
		for (int i = 0; i < spriteDefinitions.Length; i++)
			if (spriteDefinitions[i] != null && spriteDefinitions[i].name == name)
				return i;
		Array.Resize(ref spriteDefinitions, spriteDefinitions.Length + 1);
		spriteDefinitions[spriteDefinitions.Length - 1] = new tk2dSpriteDefinition { name = name };
		return spriteDefinitions.Length - 1;
	}

	internal tk2dSpriteDefinition Definition(int id)
	{
		while (spriteDefinitions.Length <= id)
		{
			Array.Resize(ref spriteDefinitions, spriteDefinitions.Length + 1);
			spriteDefinitions[spriteDefinitions.Length - 1] = new tk2dSpriteDefinition { name = "sprite" + (spriteDefinitions.Length - 1) };
		}
		return spriteDefinitions[id];
	}
}

public abstract class tk2dBaseSprite : MonoBehaviour
{
	static tk2dSpriteCollectionData s_Default;

	[SerializeField]
	tk2dSpriteCollectionData collection;
	[SerializeField]
	protected int _spriteId;
	[SerializeField]
	protected Color _color = Color.white;
	[SerializeField]
	protected Vector3 _scale = Vector3.one;

	// Sprites given no collection share one that starts with an unnamed sprite 0.
	public tk2dSpriteCollectionData Collection
	{
		get
		{
			if (collection == null)
			{
				if (s_Default == null)
				{
					s_Default = new GameObject("SpriteCollection", false).AddComponent<tk2dSpriteCollectionData>();
					s_Default.spriteDefinitions = new tk2dSpriteDefinition[] { new tk2dSpriteDefinition() };
				}
				collection = s_Default;
			}
			return collection;
		}
		set { collection = value; }
	}

	public int spriteId
	{
		get { return _spriteId; }
		set { _spriteId = Math.Max(0, value); }
	}

	public tk2dSpriteDefinition CurrentSprite
	{
		get { return Collection.Definition(_spriteId); }
	}

	// Stand-in only: the name of the sprite shown (for the host's dump).
	public string spriteName
	{
		get { return CurrentSprite.name; }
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

	public void SetSprite(int newSpriteId)
	{
		spriteId = newSpriteId;
	}

	public void SetSprite(tk2dSpriteCollectionData newCollection, int newSpriteId)
	{
		Collection = newCollection;
		spriteId = newSpriteId;
	}

	public bool SetSprite(string spriteName)
	{
		spriteId = Collection.IdFor(spriteName);
		return true;
	}

	// A sprite is one unit square, scaled.
	public virtual Bounds GetBounds()
	{
		Bounds b = CurrentSprite.GetBounds();
		return new Bounds(Vector3.Scale(b.center, _scale), Vector3.Scale(b.size, new Vector3(Math.Abs(_scale.x), Math.Abs(_scale.y), Math.Abs(_scale.z))));
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
	[SerializeField]
	Vector2 _dimensions = new Vector2(50f, 50f);

	public Vector2 dimensions
	{
		get { return _dimensions; }
		set { _dimensions = value; }
	}

	public override Bounds GetBounds()
	{
		Vector3 size = Vector3.Scale(new Vector3(_dimensions.x, _dimensions.y, 0f), _scale);
		return new Bounds(size * 0.5f, new Vector3(Math.Abs(size.x), Math.Abs(size.y), 0f));
	}
}
