// Stand-in for the Unity engine's Rect, Bounds, Ray and RaycastHit, written for this project.
using System;

namespace UnityEngine
{
	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public float xMin { get { return x; } }
		public float yMin { get { return y; } }
		public float xMax { get { return x + width; } }
		public float yMax { get { return y + height; } }
		public Vector2 center { get { return new Vector2(x + width / 2f, y + height / 2f); } }

		public bool Contains(Vector2 point)
		{
			return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
		}

		public override string ToString() { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height); }
	}

	public struct Bounds
	{
		Vector3 m_Center;
		Vector3 m_Extents;

		public Bounds(Vector3 center, Vector3 size)
		{
			m_Center = center;
			m_Extents = size * 0.5f;
		}

		public Vector3 center { get { return m_Center; } set { m_Center = value; } }
		public Vector3 size { get { return m_Extents * 2f; } set { m_Extents = value * 0.5f; } }
		/// <summary>
		/// Extents can only be read here, unlike Unity's Bounds, where extents, min and max can
		/// also be assigned.
		/// </summary>
		public Vector3 extents { get { return m_Extents; } }
		public Vector3 min { get { return m_Center - m_Extents; } }
		public Vector3 max { get { return m_Center + m_Extents; } }

		public bool Contains(Vector3 p)
		{
			Vector3 a = min;
			Vector3 b = max;
			return p.x >= a.x && p.x <= b.x && p.y >= a.y && p.y <= b.y && p.z >= a.z && p.z <= b.z;
		}

		public bool IntersectRay(Ray ray)
		{
			float distance;
			return IntersectRay(ray, out distance);
		}

		// Slab test; distance is where the ray enters the box (0 when it starts inside).
		public bool IntersectRay(Ray ray, out float distance)
		{
			Vector3 lo = min, hi = max, o = ray.origin, d = ray.direction;
			float tmin = float.NegativeInfinity;
			float tmax = float.PositiveInfinity;
			distance = 0f;
			if (!Slab(o.x, d.x, lo.x, hi.x, ref tmin, ref tmax) || !Slab(o.y, d.y, lo.y, hi.y, ref tmin, ref tmax) || !Slab(o.z, d.z, lo.z, hi.z, ref tmin, ref tmax))
				return false;
			if (tmax < 0f)
				return false;
			distance = Math.Max(0f, tmin);
			return true;
		}

		static bool Slab(float o, float d, float lo, float hi, ref float tmin, ref float tmax)
		{
			if (Math.Abs(d) < 1e-9f)
				return o >= lo && o <= hi;
			float t1 = (lo - o) / d;
			float t2 = (hi - o) / d;
			tmin = Math.Max(tmin, Math.Min(t1, t2));
			tmax = Math.Min(tmax, Math.Max(t1, t2));
			return tmin <= tmax;
		}

		public override string ToString() { return "Center: " + m_Center + ", Extents: " + m_Extents; }
	}

	public struct Ray
	{
		Vector3 m_Origin;
		Vector3 m_Direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			m_Origin = origin;
			m_Direction = direction.normalized;
		}

		public Vector3 origin { get { return m_Origin; } }
		public Vector3 direction { get { return m_Direction; } }

		public Vector3 GetPoint(float distance)
		{
			return m_Origin + m_Direction * distance;
		}

		public override string ToString() { return "Origin: " + m_Origin + ", Dir: " + m_Direction; }
	}

	/// <summary>
	/// Only point, distance, collider and transform are given here; Unity's RaycastHit also carries
	/// normal and other members.
	/// </summary>
	public struct RaycastHit
	{
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}
}
