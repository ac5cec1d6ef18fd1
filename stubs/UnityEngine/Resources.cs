// Stand-in for the Unity engine's Resources, TextAsset and ScriptableObject, written for this project: text files from <app>/Resources, placeholder prefabs for the rest.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		byte[] m_Bytes;

		internal TextAsset(byte[] bytes, string name)
		{
			m_Bytes = bytes;
			this.name = name;
		}

		public string text
		{
			get
			{
				int start = m_Bytes.Length >= 3 && m_Bytes[0] == 0xEF && m_Bytes[1] == 0xBB && m_Bytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(m_Bytes, start, m_Bytes.Length - start);
			}
		}

		public byte[] bytes
		{
			get { return m_Bytes; }
		}
	}

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject o = (ScriptableObject)Activator.CreateInstance(type, true);
			o.name = "";
			MethodInfo m = Messages.FindOn(type, "Awake");
			if (m != null)
				Messages.CallPlain(o, m);
			m = Messages.FindOn(type, "OnEnable");
			if (m != null)
				Messages.CallPlain(o, m);
			return o;
		}

		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}
	}

	public static class Resources
	{
		static readonly string[] s_TextExtensions = { ".txt", ".xml", ".json", ".bytes", ".csv", ".html", ".htm", ".yaml" };
		static Dictionary<string, TextAsset> s_Texts = new Dictionary<string, TextAsset>();
		static Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();
		static Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();
		static Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
		// Popup prefabs that carry no script of their own.
		static readonly string[] s_PlainPopupPrefabs = { "Popups/PopupShadow" };

		// Text files are read from <app folder>/Resources/<path>.<ext>.
		static string Folder
		{
			get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
		}

		internal static void Reset()
		{
			s_Texts.Clear();
			s_Prefabs.Clear();
			s_Assets.Clear();
		}

		static string LastPart(string path)
		{
			int slash = path.LastIndexOf('/');
			return slash < 0 ? path : path.Substring(slash + 1);
		}

		static TextAsset LoadText(string path)
		{
			TextAsset asset;
			if (s_Texts.TryGetValue(path, out asset))
				return asset;
			string basePath = Path.Combine(Folder, path.Replace('/', Path.DirectorySeparatorChar));
			foreach (string ext in s_TextExtensions)
			{
				if (File.Exists(basePath + ext))
				{
					asset = new TextAsset(File.ReadAllBytes(basePath + ext), LastPart(path));
					break;
				}
			}
			if (asset != null)
				s_Texts[path] = asset;
			return asset;
		}

		// The game's MonoBehaviour (or ScriptableObject) class of that simple name: global namespace first, then v1, then any.
		internal static Type FindType(string simpleName, Type baseType)
		{
			string key = baseType.Name + ":" + simpleName;
			Type found;
			if (s_Types.TryGetValue(key, out found))
				return found;
			Type v1 = null;
			Type any = null;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try
				{
					types = a.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					types = e.Types;
				}
				foreach (Type t in types)
				{
					if (t == null || t.Name != simpleName || t.IsAbstract || t.ContainsGenericParameters || !baseType.IsAssignableFrom(t))
						continue;
					if (t.Namespace == null && found == null)
						found = t;
					else if (t.Namespace == "v1" && v1 == null)
						v1 = t;
					else if (any == null)
						any = t;
				}
			}
			found = found ?? v1 ?? any;
			s_Types[key] = found;
			return found;
		}

		static GameObject LoadPrefab(string path)
		{
			GameObject go;
			if (s_Prefabs.TryGetValue(path, out go) && Object.IsAlive(go))
				return go;
			string name = LastPart(path);
			go = new GameObject(name, false);
			go.m_AutoFill = true;
			Type t = FindType(name, typeof(MonoBehaviour));
			if (t != null)
				FillInspectorFields(go.AddComponent(t));
			else if (path.StartsWith("Popups/") && Array.IndexOf(s_PlainPopupPrefabs, path) < 0)
				Debug.LogError("Resources: no class " + name + " for the popup prefab " + path);
			s_Prefabs[path] = go;
			return go;
		}

		// A prefab's inspector links to objects under it: each empty public or [SerializeField] field
		// of the prefab's own script class, of a component or GameObject type, gets a child named
		// after the field (carrying that component); an empty string or array is empty, as Unity loads them.
		static void FillInspectorFields(Component c)
		{
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), false);
				if (!serialized || f.GetValue(c) != null)
					continue;
				if (f.FieldType == typeof(string))
					f.SetValue(c, "");
				else if (f.FieldType.IsArray)
					f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				else if (f.FieldType == typeof(GameObject))
					f.SetValue(c, c.transform.Find(f.Name).gameObject);
				else if (typeof(Component).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract)
					f.SetValue(c, c.transform.Find(f.Name).GetComponent(f.FieldType));
			}
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return (T)Load(path, typeof(T));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (path == null)
				return null;
			Type type = systemTypeInstance ?? typeof(Object);
			if (type == typeof(Object) || type == typeof(TextAsset))
			{
				TextAsset text = LoadText(path);
				if (text != null || type == typeof(TextAsset))
					return text;
			}
			if (type == typeof(Object) || type == typeof(GameObject))
				return LoadPrefab(path);
			if (typeof(Component).IsAssignableFrom(type))
				return LoadPrefab(path).GetComponent(type);
			if (typeof(ScriptableObject).IsAssignableFrom(type))
			{
				Object so;
				if (!s_Assets.TryGetValue(path, out so))
				{
					so = type.IsAbstract ? null : ScriptableObject.CreateInstance(type);
					if (so != null)
						so.name = LastPart(path);
					s_Assets[path] = so;
				}
				return type.IsInstanceOfType(so) ? so : null;
			}
			if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null)
			{
				Object asset;
				string key = type.FullName + ":" + path;
				if (!s_Assets.TryGetValue(key, out asset))
				{
					asset = (Object)Activator.CreateInstance(type);
					asset.name = LastPart(path);
					s_Assets[key] = asset;
				}
				return asset;
			}
			return null;
		}
	}
}
