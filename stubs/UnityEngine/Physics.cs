// Stand-in for the Unity engine's colliders and Camera, written for this project: an orthographic camera over the screen, rays tested against collider boxes.
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled { get; set; } = true;

		public virtual Bounds bounds
		{
			get { return new Bounds(transform.position, Vector3.zero); }
		}

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			if (m_Destroyed || !enabled || m_GameObject == null || !m_GameObject.m_ActiveState)
				return false;
			float d;
			if (!bounds.IntersectRay(ray, out d) || d > maxDistance)
				return false;
			hitInfo.collider = this;
			hitInfo.distance = d;
			hitInfo.point = ray.GetPoint(d);
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		// The world box: transform world position + center, size scaled by lossyScale.
		public override Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				Vector3 sz = Vector3.Scale(size, s);
				return new Bounds(transform.position + Vector3.Scale(center, s), new Vector3(Math.Abs(sz.x), Math.Abs(sz.y), Math.Abs(sz.z)));
			}
		}
	}

	public class Camera : Behaviour
	{
		static float s_UnitsPerPixel = 1f;

		// Stand-in only: world units per screen pixel (the host sets 1 / Main.APP_SCALE); setting it re-centres the main camera.
		public static float UnitsPerPixel
		{
			get { return s_UnitsPerPixel; }
			set
			{
				s_UnitsPerPixel = value;
				CentreMain();
			}
		}

		// Stand-in only: puts the main camera over the middle of the screen, in world units, at z = -1000.
		public static void CentreMain()
		{
			Camera c = main;
			if (c != null)
			{
				c.transform.position = new Vector3(Screen.width * 0.5f * s_UnitsPerPixel, Screen.height * 0.5f * s_UnitsPerPixel, -1000f);
				c.orthographicSize = Screen.height * 0.5f * s_UnitsPerPixel;
			}
		}

		// The enabled camera of an active object tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (GameObject go in EngineHost.AllObjects)
				{
					if (!go.m_ActiveState || go.tag != "MainCamera")
						continue;
					Camera c = go.GetExisting(typeof(Camera)) as Camera;
					if (c != null && c.enabled)
						return c;
				}
				return null;
			}
		}

		public bool orthographic { get; set; } = true;
		public float orthographicSize { get; set; } = 5f;

		// Screen pixels (origin bottom-left) to world units: the bottom-left of the screen is world (0, 0).
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(new Vector3(position.x * s_UnitsPerPixel, position.y * s_UnitsPerPixel, -1000f), Vector3.forward);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			return new Vector3(position.x / s_UnitsPerPixel, position.y / s_UnitsPerPixel, position.z - transform.position.z);
		}
	}
}
