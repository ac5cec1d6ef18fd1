// Stand-in for the Unity engine's message delivery (methods called by name, found by reflection), written for this project.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Reflection;

namespace UnityEngine
{
	internal static class Messages
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly ConcurrentDictionary<(Type, string), MethodInfo> s_NoArg = new ConcurrentDictionary<(Type, string), MethodInfo>();

		// The most-derived method of that name taking no parameters, whatever its access.
		internal static MethodInfo Find(Type type, string name)
		{
			return s_NoArg.GetOrAdd((type, name), key =>
			{
				for (Type t = key.Item1; t != null && t != typeof(Object); t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(Flags))
						if (m.Name == key.Item2 && m.GetParameters().Length == 0 && !m.ContainsGenericParameters)
							return m;
				}
				return null;
			});
		}

		internal static MethodInfo FindWithArgument(Type type, string name, object arg)
		{
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(Flags))
				{
					if (m.Name != name || m.ContainsGenericParameters)
						continue;
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg)))
						return m;
				}
			}
			return null;
		}

		internal static MethodInfo FindOn(Type type, string name)
		{
			return Find(type, name);
		}

		internal static void CallPlain(object target, MethodInfo m)
		{
			try
			{
				m.Invoke(target, null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e);
			}
		}

		// Sends a message with no argument; returns whether there was a receiver.
		internal static bool Send(Component c, string name)
		{
			MethodInfo m = Find(c.GetType(), name);
			if (m == null)
				return false;
			Call(c, m, null);
			return true;
		}

		internal static bool SendWithArgument(MonoBehaviour c, string name, object arg)
		{
			MethodInfo m = null;
			object[] args = null;
			if (arg != null)
			{
				m = FindWithArgument(c.GetType(), name, arg);
				if (m != null)
					args = new object[] { arg };
			}
			if (m == null)
				m = Find(c.GetType(), name);
			if (m == null && arg == null)
			{
				m = FindWithArgument(c.GetType(), name, null);
				if (m != null)
					args = new object[] { null };
			}
			if (m == null)
				return false;
			Call(c, m, args);
			return true;
		}

		internal static void Call(Component c, MethodInfo m, object[] args)
		{
			object result;
			try
			{
				result = m.Invoke(c, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e, c);
				return;
			}
			catch (Exception e)
			{
				Debug.LogException(e, c);
				return;
			}
			IEnumerator routine = result as IEnumerator;
			MonoBehaviour mb = c as MonoBehaviour;
			if (routine != null && mb != null && Object.IsAlive(mb) && mb.gameObject.m_ActiveState)
				EngineHost.StartCoroutine(mb, routine, m.Name);
		}

		internal static IEnumerator CallForEnumerator(MonoBehaviour c, string name, object arg)
		{
			MethodInfo m = arg != null ? FindWithArgument(c.GetType(), name, arg) : null;
			object[] args = m != null ? new object[] { arg } : null;
			if (m == null)
				m = Find(c.GetType(), name);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
				return null;
			try
			{
				return (IEnumerator)m.Invoke(c, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException ?? e, c);
				return null;
			}
		}
	}
}
