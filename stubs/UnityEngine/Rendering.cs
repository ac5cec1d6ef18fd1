// Stand-in for the Unity engine's rendering classes, written for this project: plain data holders, nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		Dictionary<string, object> m_Props = new Dictionary<string, object>();

		public Material()
		{
		}

		public Material(Material source)
		{
			m_Props = new Dictionary<string, object>(source.m_Props);
			name = source.name;
		}

		public Color color
		{
			get { object v; return m_Props.TryGetValue("_Color", out v) ? (Color)v : Color.white; }
			set { m_Props["_Color"] = value; }
		}

		public Texture mainTexture
		{
			get { object v; return m_Props.TryGetValue("_MainTex", out v) ? (Texture)v : null; }
			set { m_Props["_MainTex"] = value; }
		}

		public void SetVector(string name, Vector4 value)
		{
			m_Props[name] = value;
		}

		public Vector4 GetVector(string name)
		{
			object v;
			return m_Props.TryGetValue(name, out v) && v is Vector4 ? (Vector4)v : Vector4.zero;
		}
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public int anisoLevel { get; set; } = 1;
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		byte[] m_Image = new byte[0];

		// Keeps the image bytes; the size is read from a PNG header when there is one.
		public bool LoadImage(byte[] data)
		{
			m_Image = data ?? new byte[0];
			if (data != null && data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
				height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			}
			return data != null && data.Length > 0;
		}

		// No pixels are decoded: the image is written back as it was loaded.
		public byte[] EncodeToJPG()
		{
			return m_Image;
		}
	}

	public class Sprite : Object
	{
		// A blank sprite has a blank texture.
		public Texture2D texture { get; private set; } = new Texture2D(0, 0);
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; } = 100f;

		// Corners in texture space: upper-left, upper-right, lower-left, lower-right.
		public Vector2[] uv
		{
			get
			{
				float w = texture == null || texture.width == 0 ? 1f : texture.width;
				float h = texture == null || texture.height == 0 ? 1f : texture.height;
				return new Vector2[]
				{
					new Vector2(rect.xMin / w, rect.yMax / h),
					new Vector2(rect.xMax / w, rect.yMax / h),
					new Vector2(rect.xMin / w, rect.yMin / h),
					new Vector2(rect.xMax / w, rect.yMin / h)
				};
			}
		}

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			Sprite s = new Sprite();
			s.texture = texture;
			s.rect = rect;
			s.pivot = pivot;
			s.pixelsPerUnit = pixelsPerUnit;
			s.name = texture == null ? "" : texture.name;
			return s;
		}
	}

	public class Renderer : Component
	{
		Material m_Material;

		public bool enabled { get; set; } = true;
		public string sortingLayerName { get; set; } = "Default";

		public Material material
		{
			get
			{
				if (m_Material == null)
					m_Material = new Material();
				return m_Material;
			}
			set { m_Material = value; }
		}

		internal override void AfterClone()
		{
			if (m_Material != null)
				m_Material = new Material(m_Material);
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
		// A field, as a scene's renderer holds its sprite: blank until one is set, as a renderer that a
		// scene or prefab (not written) carries, or that is made on demand, shows one.
		public Sprite sprite = new Sprite();
	}

	public class TrailRenderer : Renderer
	{
		public float startWidth { get; set; } = 1f;
		public float endWidth { get; set; } = 1f;
		public float time { get; set; } = 5f;
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
	}

	// A text drawn over the screen in the material of its renderer.
	public class GUIText : Renderer
	{
		public string text { get; set; } = "";
	}
}
