using UnityEngine;

namespace v2
{
	/// <summary>
	/// Sprites by key, from the prefabs under Resources/Sprites/&lt;category&gt;/.
	/// </summary>
	public static class SpriteManager
	{
		public enum Category
		{
			Generic,
			DynamicContentAsset
		}

		/// <summary>
		/// The sprite of the key's prefab; null when there is none.
		/// </summary>
		public static tk2dSprite GetSpriteByKey(string key, Category category)
		{
			if (string.IsNullOrEmpty(key))
			{
				return null;
			}
			GameObject prefab = Resources.Load("Sprites/" + category + "/" + key, typeof(GameObject)) as GameObject;
			return prefab != null ? prefab.GetComponent<tk2dSprite>() : null;
		}
	}
}
