using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;
using v2;

namespace v1
{
	/// <summary>
	/// XML text of objects (XmlSerializer), user files (through XMLThreadSafe) and files bundled
	/// in StreamingAssets. Missing files read as "", never null.
	/// </summary>
	public static class XML
	{
		public static string LoadUserXML(string fileName)
		{
			string xml = XMLThreadSafe.LoadUserXML(fileName);
			Debug.Log("XML.LoadUserXML " + fileName + ": " + (xml == string.Empty ? "none" : xml.Length + " chars"));
			return xml;
		}

		public static string LoadAppBundleXML(string fileName)
		{
			string path = Path.Combine(Application.streamingAssetsPath, fileName);
			if (!File.Exists(path))
			{
				Debug.Log("XML.LoadAppBundleXML " + fileName + ": none");
				return string.Empty;
			}
			string xml = File.ReadAllText(path);
			Debug.Log("XML.LoadAppBundleXML " + fileName + ": " + xml.Length + " chars");
			return xml;
		}

		public static void CreateUserXML(string fileName, string data)
		{
			XMLThreadSafe.CreateUserXML(fileName, data);
		}

		public static string SerializeObject(object obj)
		{
			return Serialize(obj, obj.GetType());
		}

		public static string SerializeObject(object obj, string typeName)
		{
			return Serialize(obj, FindType(typeName));
		}

		public static object DeserializeObject(string xml, string typeName)
		{
			return Deserialize(xml, FindType(typeName));
		}

		public static T DeserializeObject<T>(string xml)
		{
			return (T)Deserialize(xml, typeof(T));
		}

		/// <summary>
		/// The object of a bundled Resources text; default, and an error in the log naming the
		/// reader, when the text is missing.
		/// </summary>
		public static T LoadResource<T>(string resourceName, string reader)
		{
			TextAsset text = Resources.Load(resourceName, typeof(TextAsset)) as TextAsset;
			if (text == null)
			{
				Debug.LogError(reader + ": Resources/" + resourceName + " is missing");
				return default(T);
			}
			return DeserializeObject<T>(text.text);
		}

		/// <summary>
		/// UTF-8 text starting "&lt;?xml", without a byte order mark.
		/// </summary>
		private static string Serialize(object obj, Type type)
		{
			XmlSerializer serializer = new XmlSerializer(type);
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Encoding = new UTF8Encoding(false);
			settings.Indent = true;
			using (MemoryStream stream = new MemoryStream())
			{
				using (XmlWriter writer = XmlWriter.Create(stream, settings))
				{
					serializer.Serialize(writer, obj);
				}
				return settings.Encoding.GetString(stream.ToArray());
			}
		}

		private static object Deserialize(string xml, Type type)
		{
			XmlSerializer serializer = new XmlSerializer(type);
			using (StringReader reader = new StringReader(xml))
			{
				return serializer.Deserialize(reader);
			}
		}

		/// <summary>
		/// A full type name such as "v1.FileVersionData" (nested types with '+').
		/// </summary>
		private static Type FindType(string typeName)
		{
			Type type = Type.GetType(typeName);
			if (type == null)
			{
				throw new ArgumentException("XML: unknown type " + typeName);
			}
			return type;
		}
	}
}
