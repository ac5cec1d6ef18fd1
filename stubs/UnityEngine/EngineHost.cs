// Stand-in for the Unity engine's player loop, written for this project: the host (and the tests) call Start once and Frame once per frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class EngineHost
	{
		public const float FrameTime = 1f / 30f;

		static List<GameObject> s_Objects = new List<GameObject>();
		static List<Coroutine> s_Coroutines = new List<Coroutine>();
		static List<PendingInvoke> s_Invokes = new List<PendingInvoke>();
		static List<KeyValuePair<Object, float>> s_PendingDestroy = new List<KeyValuePair<Object, float>>();

		class PendingInvoke
		{
			public MonoBehaviour owner;
			public string method;
			public float due;
		}

		public static event Action BeforeUpdate;

		public static IEnumerable<GameObject> AllObjects
		{
			get
			{
				foreach (GameObject go in s_Objects.ToArray())
					if (go.m_InScene && !go.m_Destroyed)
						yield return go;
			}
		}

		public static void Start(string dataFolder)
		{
			// What an earlier start made goes as at the player's quit: each script that woke gets
			// OnDestroy (and lets go of the SDKs' events), then every object is gone.
			foreach (GameObject go in s_Objects.ToArray())
				foreach (Component script in go.m_Components.ToArray())
					if (script.m_Awoken && !script.m_Destroyed)
						Messages.Send(script, "OnDestroy");
			foreach (GameObject go in s_Objects.ToArray())
				MarkDestroyed(go);
			s_Objects.Clear();
			s_Coroutines.Clear();
			s_Invokes.Clear();
			s_PendingDestroy.Clear();
			BeforeUpdate = null;
			Time.Reset();
			// The generator is set to seed 0 on every start, so each run starts from the same
			// seed, whereas Unity seeds its generator differently on each launch.
			Random.seed = 0;
			Input.Reset();
			Screen.orientation = ScreenOrientation.Portrait;
			Transform.ResetAutoChildren();
			Resources.Reset();
			Application.Reset(dataFolder);
			PlayerPrefs.Load(System.IO.Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"));
			// A main camera, tagged MainCamera and orthographic, is made by the host on every
			// start; in Unity the camera comes from the loaded scene.
			GameObject cam = new GameObject("Main Camera");
			cam.tag = "MainCamera";
			Camera c = cam.AddComponent<Camera>();
			c.orthographic = true;
			Camera.CentreMain();
		}

		public static void Frame()
		{
			Time.Advance();
			Input.BeginFrame();
			RunStarts();
			while (Time.NextFixedStep())
				SendToAll("FixedUpdate");
			if (BeforeUpdate != null)
			{
				try
				{
					BeforeUpdate();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
			SendToAll("Update");
			RunInvokes();
			RunCoroutines(false);
			SendToAll("LateUpdate");
			SendToAll("OnGUI");
			RunCoroutines(true);
			// Pending destroys run last, after OnGUI and the end-of-frame coroutines, whereas
			// Unity finishes them before rendering, so an object destroyed this frame is still
			// alive here for LateUpdate and OnGUI.
			RunDestroys();
			Input.EndFrame();
		}

		// Stand-in only: what a scene carrying a component holds: the component of that class name (the
		// game's or the stand-in's) on the object, its empty inspector fields filled as a prefab's are
		// before it wakes; what else the object carries (its renderer, its children) is made on demand, as
		// a placeholder's. Null when no such class is known.
		public static Component AddSceneComponent(GameObject go, string className)
		{
			Type type = Resources.FindType(className, typeof(Component));
			if (type == null)
				return null;
			go.m_AutoFill = true;
			return go.AddComponent(type, c => Resources.FillInspectorFields(c, c.transform));
		}

		internal static void Register(GameObject go)
		{
			s_Objects.Add(go);
		}

		internal static IEnumerable<Object> FindAll(Type type)
		{
			foreach (GameObject go in AllObjects)
			{
				if (!go.m_ActiveState)
					continue;
				if (type.IsInstanceOfType(go))
					yield return go;
				foreach (Component c in go.m_Components.ToArray())
					if (Object.IsAlive(c) && type.IsInstanceOfType(c))
						yield return c;
			}
		}

		static List<MonoBehaviour> LiveBehaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (!go.m_InScene || go.m_Destroyed || !go.m_ActiveState)
					continue;
				foreach (Component c in go.m_Components)
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null && !mb.m_Destroyed && mb.m_Enabled && mb.m_Awoken)
						list.Add(mb);
				}
			}
			return list;
		}

		static bool Ready(MonoBehaviour mb)
		{
			return !mb.m_Destroyed && mb.m_Enabled && mb.m_GameObject != null && mb.m_GameObject.m_ActiveState;
		}

		static void RunStarts()
		{
			for (int pass = 0; pass < 100; pass++)
			{
				bool any = false;
				foreach (MonoBehaviour mb in LiveBehaviours())
				{
					if (mb.m_Started || !Ready(mb))
						continue;
					mb.m_Started = true;
					any = true;
					Messages.Send(mb, "Start");
				}
				if (!any)
					return;
			}
		}

		static void SendToAll(string message)
		{
			foreach (MonoBehaviour mb in LiveBehaviours())
			{
				if (!mb.m_Started || !Ready(mb))
					continue;
				Messages.Send(mb, message);
			}
		}

		// ---- coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine();
			c.m_Owner = owner;
			c.m_Root = routine;
			c.m_MethodName = methodName;
			c.m_Stack.Push(routine);
			owner.m_Coroutines.Add(c);
			s_Coroutines.Add(c);
			c.Step();
			return c;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.IsReady(endOfFrame))
					c.Step();
			}
			s_Coroutines.RemoveAll(c => c.m_Done);
		}

		// ---- invokes

		internal static void AddInvoke(MonoBehaviour owner, string method, float time)
		{
			s_Invokes.Add(new PendingInvoke { owner = owner, method = method, due = Time.time + time });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			s_Invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && (method == null || i.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return s_Invokes.Exists(i => ReferenceEquals(i.owner, owner) && (method == null || i.method == method));
		}

		static void RunInvokes()
		{
			foreach (PendingInvoke i in s_Invokes.ToArray())
			{
				if (Time.time < i.due || !s_Invokes.Remove(i) || !Object.IsAlive(i.owner))
					continue;
				System.Reflection.MethodInfo m = Messages.Find(i.owner.GetType(), i.method);
				if (m == null)
					Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
				else
					Messages.Call(i.owner, m, null);
			}
		}

		// ---- activation

		internal static void AwakeAndEnable(Component c)
		{
			if (c.m_Awoken || c.m_Destroyed)
				return;
			c.m_Awoken = true;
			Messages.Send(c, "Awake");
			Behaviour b = c as Behaviour;
			if (b != null && b.m_Enabled && !b.m_Destroyed && b.m_GameObject.m_ActiveState)
				Messages.Send(c, "OnEnable");
		}

		internal static void RefreshActive(GameObject go)
		{
			bool now = go.ComputeActive();
			if (now == go.m_ActiveState)
				return;
			go.m_ActiveState = now;
			foreach (Component c in go.m_Components.ToArray())
			{
				if (c.m_Destroyed || go.m_ActiveState != now)
					continue;
				Behaviour b = c as Behaviour;
				if (now)
				{
					if (!c.m_Awoken)
						AwakeAndEnable(c);
					else if (b != null && b.m_Enabled)
						Messages.Send(c, "OnEnable");
				}
				else
				{
					if (b != null && b.m_Enabled && c.m_Awoken)
						Messages.Send(c, "OnDisable");
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null)
						mb.StopAllCoroutines();
				}
			}
			foreach (Transform t in go.m_Transform.m_Children.ToArray())
				RefreshActive(t.m_GameObject);
		}

		// ---- destruction

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			s_PendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		static void RunDestroys()
		{
			if (s_PendingDestroy.Count == 0)
				return;
			List<KeyValuePair<Object, float>> due = s_PendingDestroy.FindAll(p => p.Value <= Time.time + 0.00001f);
			s_PendingDestroy.RemoveAll(p => p.Value <= Time.time + 0.00001f);
			foreach (KeyValuePair<Object, float> p in due)
				DestroyNow(p.Key);
		}

		internal static void DestroyNow(Object obj)
		{
			if (!Object.IsAlive(obj))
				return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				go.m_ActiveSelf = false;
				RefreshActive(go);
				DestroyHierarchy(go);
				if (go.m_Transform.m_Parent != null)
					go.m_Transform.m_Parent.m_Children.Remove(go.m_Transform);
				return;
			}
			Component c = obj as Component;
			if (c != null)
			{
				if (c is Transform)
				{
					Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
					return;
				}
				Behaviour b = c as Behaviour;
				if (b != null && b.m_Enabled && c.m_Awoken && c.m_GameObject.m_ActiveState)
					Messages.Send(c, "OnDisable");
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null)
					mb.StopAllCoroutines();
				if (c.m_Awoken)
					Messages.Send(c, "OnDestroy");
				c.m_Destroyed = true;
				c.m_GameObject.m_Components.Remove(c);
				if (mb != null)
					CancelInvoke(mb, null);
				return;
			}
			obj.m_Destroyed = true;
		}

		static void DestroyHierarchy(GameObject go)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null)
				{
					mb.StopAllCoroutines();
					CancelInvoke(mb, null);
				}
				if (c.m_Awoken && !c.m_Destroyed)
					Messages.Send(c, "OnDestroy");
			}
			foreach (Transform t in go.m_Transform.m_Children.ToArray())
				DestroyHierarchy(t.m_GameObject);
			go.m_Destroyed = true;
			foreach (Component c in go.m_Components)
				c.m_Destroyed = true;
			s_Objects.Remove(go);
		}

		static void MarkDestroyed(GameObject go)
		{
			go.m_Destroyed = true;
			foreach (Component c in go.m_Components)
			{
				c.m_Destroyed = true;
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null)
					mb.m_Coroutines.Clear();
			}
		}
	}
}
