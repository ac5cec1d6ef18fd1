// Stand-in for the Unity engine's Object.Instantiate (copying a hierarchy), written for this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Cloner
	{
		const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Instantiate(Object original, Transform parent, bool worldStays, Vector3 position, Quaternion rotation, bool hasPosition)
		{
			if (!Object.IsAlive(original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject;
			if (src == null && original is Component)
				src = ((Component)original).m_GameObject;
			if (src == null)
			{
				Object copy = original.ShallowCopy();
				copy.m_InstanceId = new Object().m_InstanceId;
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject clone = CloneObject(src, map);
			clone.name = src.name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in map)
			{
				Component from = pair.Key as Component;
				if (from != null && !(from is Transform))
				{
					CopyFields(from, (Component)pair.Value, map);
					((Component)pair.Value).AfterClone();
				}
			}
			Transform t = clone.m_Transform;
			if (src.m_Transform.m_Parent != null)
			{
				t.localPosition = src.m_Transform.position;
				t.localRotation = src.m_Transform.rotation;
			}
			if (parent != null)
				t.SetParent(parent, hasPosition || worldStays);
			if (hasPosition)
			{
				t.position = position;
				t.rotation = rotation;
			}
			bool inScene = parent == null || parent.m_GameObject.m_InScene;
			t.SetInScene(inScene);
			EngineHost.RefreshActive(clone);
			object result;
			map.TryGetValue(original, out result);
			return (Object)result;
		}

		static GameObject CloneObject(GameObject src, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(src.name, false);
			map[src] = go;
			go.layer = src.layer;
			go.tag = src.tag;
			go.m_ActiveSelf = src.m_ActiveSelf;
			go.m_AutoFill = src.m_AutoFill;
			go.m_SpotPending = src.m_SpotPending;
			Transform st = src.m_Transform;
			Transform t = go.m_Transform;
			map[st] = t;
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			foreach (Component c in src.m_Components)
			{
				if (c is Transform || c.m_Destroyed)
					continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.m_GameObject = go;
				go.m_Components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in st.m_Children)
			{
				if (child.m_Destroyed)
					continue;
				GameObject cc = CloneObject(child.m_GameObject, map);
				cc.m_Transform.m_Parent = t;
				t.m_Children.Add(cc.m_Transform);
			}
			return go;
		}

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			Behaviour bf = from as Behaviour;
			if (bf != null)
				((Behaviour)to).m_Enabled = bf.m_Enabled;
			bool engineType = from.GetType().Assembly == typeof(Object).Assembly;
			for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool all = engineType || t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(Flags))
				{
					if (f.IsLiteral || f.IsInitOnly && !all)
						continue;
					if (!all && !IsSerialized(f))
						continue;
					object value = f.GetValue(from);
					f.SetValue(to, all ? Remap(value, map, 0, true) : Remap(value, map, 0, false));
				}
			}
		}

		static bool IsSerialized(FieldInfo f)
		{
			// Compiler-generated backing fields are never copied, so an auto-property marked with
			// [field: SerializeField] loses its value in the clone, whereas Unity serializes and
			// copies it.
			if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsDefined(typeof(CompilerGeneratedAttribute), false))
				return false;
			if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))
				return false;
			return IsSerializableType(f.FieldType);
		}

		static bool IsMarkedSerializable(Type t)
		{
			return t.IsDefined(typeof(SerializableAttribute), false);
		}

		static bool IsSerializableType(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
				return true;
			if (t.IsArray)
				return t.GetArrayRank() == 1 && IsSerializableType(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
				return IsSerializableType(t.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsGenericType)
				return false;
			if (t.IsValueType)
				return t.Assembly == typeof(Object).Assembly || IsMarkedSerializable(t);
			return IsMarkedSerializable(t) || t.Assembly == typeof(Object).Assembly;
		}

		static object Remap(object value, Dictionary<object, object> map, int depth, bool shallow)
		{
			// A null stays null here, whereas Unity's serializer gives the clone a new instance
			// for a null field of a [Serializable] class type.
			if (value == null)
				return null;
			object mapped;
			if (value is Object)
				return map.TryGetValue(value, out mapped) ? mapped : value;
			Type t = value.GetType();
			if (t.IsPrimitive || t.IsEnum || value is string || t.IsValueType)
				return value;
			if (value is Array)
			{
				Array a = (Array)value;
				if (a.Rank != 1)
					return a.Clone();
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
					copy.SetValue(Remap(a.GetValue(i), map, depth + 1, shallow), i);
				return copy;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(t);
				foreach (object o in (IList)value)
					list.Add(Remap(o, map, depth + 1, shallow));
				return list;
			}
			if (shallow || depth > 7 || !IsMarkedSerializable(t) || t.Assembly == typeof(Object).Assembly || typeof(Delegate).IsAssignableFrom(t))
				return value;
			object n;
			try
			{
				n = Activator.CreateInstance(t, true);
			}
			catch (Exception)
			{
				n = RuntimeHelpers.GetUninitializedObject(t);
			}
			for (Type bt = t; bt != null && bt != typeof(object); bt = bt.BaseType)
				foreach (FieldInfo f in bt.GetFields(Flags))
					if (!f.IsLiteral && !f.IsInitOnly && IsSerialized(f))
						f.SetValue(n, Remap(f.GetValue(value), map, depth + 1, false));
			return n;
		}
	}
}
