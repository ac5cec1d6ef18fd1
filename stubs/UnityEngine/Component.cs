// Stand-in for the Unity engine (Component, Behaviour, MonoBehaviour), written for this project.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_GameObject;
		internal bool m_Awoken;
		internal bool m_Started;

		internal virtual void AfterClone()
		{
		}

		public GameObject gameObject
		{
			get { return m_GameObject; }
		}

		public Transform transform
		{
			get { return m_GameObject == null ? null : m_GameObject.m_Transform; }
		}

		public override string name
		{
			// A destroyed object keeps its name.
			get { return ReferenceEquals(m_GameObject, null) ? base.name : m_GameObject.name; }
			set
			{
				if (m_GameObject != null)
					m_GameObject.name = value;
				else
					base.name = value;
			}
		}

		public Component GetComponent(Type type)
		{
			return m_GameObject.GetComponent(type);
		}

		public T GetComponent<T>()
		{
			return m_GameObject.GetComponent<T>();
		}

		public Component[] GetComponents(Type type)
		{
			return m_GameObject.GetComponents(type);
		}

		public T[] GetComponents<T>()
		{
			return m_GameObject.GetComponents<T>();
		}

		public Component GetComponentInChildren(Type type)
		{
			return m_GameObject.GetComponentInChildren(type);
		}

		public T GetComponentInChildren<T>()
		{
			return m_GameObject.GetComponentInChildren<T>();
		}

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			return m_GameObject.GetComponentInChildren<T>(includeInactive);
		}

		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			return m_GameObject.GetComponentsInChildren(type, includeInactive);
		}

		public T[] GetComponentsInChildren<T>()
		{
			return m_GameObject.GetComponentsInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return m_GameObject.GetComponentsInChildren<T>(includeInactive);
		}

		public void SendMessage(string methodName)
		{
			m_GameObject.SendMessage(methodName);
		}

		public void SendMessage(string methodName, object value)
		{
			m_GameObject.SendMessage(methodName, value);
		}
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value)
					return;
				m_Enabled = value;
				if (m_Destroyed || m_GameObject == null || !m_GameObject.m_ActiveState || !m_Awoken)
					return;
				Messages.Send(this, value ? "OnEnable" : "OnDisable");
			}
		}

		public bool isActiveAndEnabled
		{
			get { return m_Enabled && m_GameObject != null && m_GameObject.m_ActiveState; }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal List<Coroutine> m_Coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null)
				throw new NullReferenceException("routine is null");
			if (m_Destroyed || m_GameObject == null || !m_GameObject.m_ActiveState)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return EngineHost.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			IEnumerator routine = Messages.CallForEnumerator(this, methodName, value);
			if (routine == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			if (m_Destroyed || m_GameObject == null || !m_GameObject.m_ActiveState)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			return EngineHost.StartCoroutine(this, routine, methodName);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine c in m_Coroutines.ToArray())
				if (c.m_Root == routine)
					c.Stop();
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null && routine.m_Owner == this)
				routine.Stop();
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in m_Coroutines.ToArray())
				if (c.m_MethodName == methodName)
					c.Stop();
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in m_Coroutines.ToArray())
				c.Stop();
		}

		public void Invoke(string methodName, float time)
		{
			EngineHost.AddInvoke(this, methodName, time);
		}

		public void CancelInvoke()
		{
			EngineHost.CancelInvoke(this, null);
		}

		public void CancelInvoke(string methodName)
		{
			EngineHost.CancelInvoke(this, methodName);
		}

		public bool IsInvoking()
		{
			return EngineHost.IsInvoking(this, null);
		}

		public bool IsInvoking(string methodName)
		{
			return EngineHost.IsInvoking(this, methodName);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}
}
