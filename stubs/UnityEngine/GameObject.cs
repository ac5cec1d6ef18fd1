// Stand-in for the Unity engine (UnityEngine.GameObject), written for this project.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_ActiveSelf = true;
		internal bool m_ActiveState;      // active in hierarchy, as last announced to the scripts
		internal bool m_InScene;          // false for prefab sources (Resources placeholders)
		internal bool m_AutoFill;         // placeholder behaviour: Find / GetComponent make what is missing
		internal bool m_SpotPending;      // made on demand, not yet moved to a spot of its own
		internal bool m_DontDestroyOnLoad;
		string m_Tag = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, true)
		{
		}

		public GameObject(string name, params Type[] components) : this(name, true)
		{
			foreach (Type t in components)
				AddComponent(t);
		}

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			m_InScene = inScene;
			m_Transform = new Transform();
			m_Transform.m_GameObject = this;
			m_Components.Add(m_Transform);
			EngineHost.Register(this);
			m_ActiveState = inScene;
		}

		public Transform transform
		{
			get { return m_Transform; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public int layer { get; set; }

		public string tag
		{
			get { return m_Tag; }
			set { m_Tag = value ?? "Untagged"; }
		}

		public bool activeSelf
		{
			get { return m_ActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get { return m_ActiveState; }
		}

		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			if (m_Destroyed || m_ActiveSelf == value)
				return;
			m_ActiveSelf = value;
			EngineHost.RefreshActive(this);
		}

		internal bool ComputeActive()
		{
			if (!m_InScene || m_Destroyed || !m_ActiveSelf)
				return false;
			Transform p = m_Transform.m_Parent;
			return p == null || p.m_GameObject.m_ActiveState;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			return AddComponent(componentType, null);
		}

		// beforeAwake: what the scene holds for the component (its inspector fields), given before it wakes.
		internal Component AddComponent(Type componentType, Action<Component> beforeAwake)
		{
			if (componentType == typeof(Transform))
				return m_Transform;
			Component c = (Component)Activator.CreateInstance(Concrete(componentType), true);
			c.m_GameObject = this;
			m_Components.Add(c);
			if (beforeAwake != null)
				beforeAwake(c);
			if (m_SpotPending && c is Collider)
				m_Transform.GiveOwnSpot();
			if (m_ActiveState)
				EngineHost.AwakeAndEnable(c);
			return c;
		}

		/// <summary>
		/// A base class asked for is swapped for one concrete class here (BoxCollider,
		/// MeshRenderer, tk2dSprite), both by AddComponent and by auto-filling, whereas Unity never
		/// picks a subclass for the type it is given.
		/// </summary>
		internal static Type Concrete(Type t)
		{
			if (t == typeof(Collider))
				return typeof(BoxCollider);
			if (t == typeof(Renderer))
				return typeof(MeshRenderer);
			if (t == typeof(tk2dBaseSprite))
				return typeof(tk2dSprite);
			return t;
		}

		internal static bool CanAutoAdd(Type t)
		{
			t = Concrete(t);
			return typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface && !t.ContainsGenericParameters;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in m_Components)
				if (IsAlive(c) && type.IsInstanceOfType(c))
					return c;
			// On an auto-fill object a missing component is added and returned, whereas Unity
			// returns null. No component is added if the object already holds a sibling of the
			// same game base class.
			if (m_AutoFill && !m_Destroyed && CanAutoAdd(type) && !HasSiblingOf(type))
				return AddComponent(type);
			return null;
		}

		// An object holds one script of a kind: a popup asked for another popup's class (a sibling
		// under a base class of the game's) does not get it, as in Unity.
		bool HasSiblingOf(Type type)
		{
			for (Type b = type.BaseType; b != null && b != typeof(MonoBehaviour) && b.Assembly != typeof(GameObject).Assembly; b = b.BaseType)
				foreach (Component c in m_Components)
					if (IsAlive(c) && b.IsInstanceOfType(c) && !c.GetType().IsAssignableFrom(type))
						return true;
			return false;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		internal Component GetExisting(Type type)
		{
			foreach (Component c in m_Components)
				if (IsAlive(c) && type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public Component[] GetComponents(Type type)
		{
			List<Component> list = new List<Component>();
			foreach (Component c in m_Components)
				if (IsAlive(c) && type.IsInstanceOfType(c))
					list.Add(c);
			return list.ToArray();
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in m_Components)
				if (IsAlive(c) && c is T)
					list.Add((T)(object)c);
			return list.ToArray();
		}

		public Component GetComponentInChildren(Type type)
		{
			return GetComponentInChildren(type, false);
		}

		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			Component c = FindInChildren(type, includeInactive);
			// Auto-fill adds the missing component to this object itself, not to a child, whereas
			// Unity would return null.
			if (c == null && m_AutoFill && CanAutoAdd(type))
				c = AddComponent(type);
			return c;
		}

		Component FindInChildren(Type type, bool includeInactive)
		{
			if (!includeInactive && m_InScene && !m_ActiveState)
				return null;
			Component c = GetExisting(type);
			if (c != null)
				return c;
			foreach (Transform t in m_Transform.m_Children)
			{
				c = t.m_GameObject.FindInChildren(type, includeInactive);
				if (c != null)
					return c;
			}
			return null;
		}

		public T GetComponentInChildren<T>()
		{
			return (T)(object)GetComponentInChildren(typeof(T), false);
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			List<Component> list = new List<Component>();
			CollectInChildren(type, includeInactive, list);
			return list.ToArray();
		}

		internal void CollectInChildren(Type type, bool includeInactive, List<Component> list)
		{
			if (!includeInactive && m_InScene && !m_ActiveState)
				return;
			foreach (Component c in m_Components)
				if (IsAlive(c) && type.IsInstanceOfType(c))
					list.Add(c);
			foreach (Transform t in m_Transform.m_Children)
				t.m_GameObject.CollectInChildren(type, includeInactive, list);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<Component> list = new List<Component>();
			CollectInChildren(typeof(T), includeInactive, list);
			T[] result = new T[list.Count];
			for (int i = 0; i < list.Count; i++)
				result[i] = (T)(object)list[i];
			return result;
		}

		public void SendMessage(string methodName)
		{
			SendMessage(methodName, null);
		}

		// Calls the method of that name on every script of the object; a missing receiver is an error, as in Unity.
		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			foreach (Component c in m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (IsAlive(mb) && Messages.SendWithArgument(mb, methodName, value))
					received = true;
			}
			if (!received)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			if (string.IsNullOrEmpty(name))
				return null;
			string path = name;
			bool rooted = path.StartsWith("/");
			if (rooted)
				path = path.Substring(1);
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			foreach (GameObject go in EngineHost.AllObjects)
			{
				if (!go.m_ActiveState || go.name != first)
					continue;
				if (rooted && go.m_Transform.m_Parent != null)
					continue;
				if (slash < 0)
					return go;
				Transform t = go.m_Transform.FindExisting(path.Substring(slash + 1));
				if (t != null && t.m_GameObject.m_ActiveState)
					return t.m_GameObject;
			}
			return null;
		}
	}
}
