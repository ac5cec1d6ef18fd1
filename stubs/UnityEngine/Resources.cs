// Stand-in for the Unity engine's Resources, TextAsset and ScriptableObject, written for this project: text files from <app>/Resources, placeholder prefabs for the rest.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Xml.Linq;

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

		// The game's MonoBehaviour (or ScriptableObject) class of that simple (or full) name: global namespace first, then v1, then any.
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
					if (t == null || (t.Name != simpleName && t.FullName != simpleName) || t.IsAbstract || t.ContainsGenericParameters || !baseType.IsAssignableFrom(t))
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
				SetInspectorValues(FillInspectorFields(go.AddComponent(t), go.transform), LoadText(path + ".inspector"));
			else if (path.StartsWith("Popups/") && Array.IndexOf(s_PlainPopupPrefabs, path) < 0)
				Debug.LogError("Resources: no class " + name + " for the popup prefab " + path);
			s_Prefabs[path] = go;
			return go;
		}

		// The prefab's inspector values where data gives them (<path>.inspector.xml: one element whose
		// attributes name the script's fields).
		static void SetInspectorValues(Component c, TextAsset values)
		{
			if (values == null)
				return;
			foreach (XAttribute a in XDocument.Parse(values.text).Root.Attributes())
			{
				FieldInfo f = c.GetType().GetField(a.Name.LocalName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				f.SetValue(c, Convert.ChangeType(a.Value, f.FieldType, CultureInfo.InvariantCulture));
			}
		}

		// How many elements a prefab's inspector array of scene objects or records holds: enough for what the code indexes.
		const int ArrayLength = 4;

		// A prefab's inspector links to objects under it: each empty public or [SerializeField] field
		// of the prefab's own script class, of a component or GameObject type, gets a child named
		// after the field (carrying that component); an asset field a blank asset of that name. An
		// array of scene objects or of serializable records holds ArrayLength of them (children named
		// after the field and index), a record's fields filled the same way, its arrays included. An
		// empty string or other array is empty, as Unity loads them.
		internal static T FillInspectorFields<T>(T owner, Transform at, string prefix = "")
		{
			// A base class of the game's gives its [SerializeField] fields too, as Unity keeps them.
			for (Type type = owner.GetType(); type != null && type.Assembly != typeof(Object).Assembly; type = type.BaseType)
			{
				foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool serialized = f.IsPublic && type == owner.GetType() || f.IsDefined(typeof(SerializeField), false);
					if (!serialized || f.GetValue(owner) != null)
						continue;
					Type element = f.FieldType.GetElementType();
					if (element != null)
					{
						Array array = Array.CreateInstance(element, prefix != "" || IsSceneObject(element) || IsRecord(element) ? ArrayLength : 0);
						for (int i = 0; i < array.Length && !element.IsValueType; i++)
							array.SetValue(Slot(element, at, prefix + f.Name + i), i);
						f.SetValue(owner, array);
					}
					else
						f.SetValue(owner, Slot(f.FieldType, at, prefix + f.Name));
				}
			}
			return owner;
		}

		static bool IsSceneObject(Type t)
		{
			return t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t) && !t.IsAbstract;
		}

		static bool IsRecord(Type t)
		{
			return t.IsClass && !t.IsGenericType && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null;
		}

		// What a prefab holds in an inspector slot of that type and name, under the given object.
		static object Slot(Type type, Transform at, string name)
		{
			if (type == typeof(string))
				return "";
			if (IsSceneObject(type))
			{
				Transform child = at.FindExisting(name) ?? at.MakeAutoChild(name);
				return type == typeof(GameObject) ? child.gameObject : (object)child.GetComponent(type);
			}
			if (IsRecord(type))
			{
				object record = Activator.CreateInstance(type);
				FillInspectorFields(record, at, name + ".");
				return record;
			}
			return typeof(Object).IsAssignableFrom(type) && type != typeof(Object) ? Load(name, type) : null;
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
