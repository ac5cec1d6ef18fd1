/*
 * Captures platform paths once through a singleton, and loads and saves user data as XML. Saving
 * serializes the object, optionally by a type name, and either writes it through the thread-safe
 * XML helper or hands the work to the async manager. Loading reads the file and decrypts it when
 * its header lacks "xml". It then deserializes the data and falls back to freshly generated
 * default data when nothing usable comes back.
 */
using System;
using UnityEngine;
using v1;
using v2;

namespace io
{
	public sealed class IOManager
	{
		public static string PASSWORD = "PLACEHOLDER_PASSWORD";

		/// <summary>
		/// The private constructor runs once for this static readonly instance and fills the static
		/// path fields before Instance is first returned.
		/// </summary>
		private static readonly IOManager instance = new IOManager();

		public static RuntimePlatform unityPlatform;

		public static string dataPath;

		public static string persistentDataPath;

		public static bool isEditor;

		public static string internalAndroidPath;

		private IOManager()
		{
			unityPlatform = Application.platform;
			dataPath = Application.dataPath;
			persistentDataPath = Application.persistentDataPath;
			isEditor = Application.isEditor;
			// The Android files directory is looked up only outside the editor.
			if (!isEditor)
			{
				internalAndroidPath = GetInternalAndroidPath();
			}
		}

		public static IOManager Instance
		{
			get
			{
				return instance;
			}
		}

		/// <summary>
		/// Returns false rather than throwing when serialization or writing fails. An empty type
		/// name selects the untyped serializer.
		/// </summary>
		public bool SaveUserXMLFile(string fileName, object xml, string type = "", bool encrypted = false)
		{
			try
			{
				string xmlString;
				if (string.IsNullOrEmpty(type))
				{
					xmlString = XML.SerializeObject(xml);
				}
				else
				{
					xmlString = XML.SerializeObject(xml, type);
				}
				XMLThreadSafe.CreateUserXML(fileName, xmlString);
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public void SaveUserXMLFileAsync(string fileName, object xml, string type = "", bool encrypted = false, Action<async.Result> action = null)
		{
			async.AsyncManager.Instance.WriteXMLFile(fileName, xml, type, encrypted, action);
		}

		public T LoadUserXMLFile<T>(string fileName, bool encrypted = false) where T : IUserData, new()
		{
			T userData = default(T);
			string data = XMLThreadSafe.LoadUserXML(fileName);
			if (!string.IsNullOrEmpty(data))
			{
				// The header is the first five characters, or the whole of a shorter file.
				string header = data.Substring(0, Math.Min(5, data.Length));
				try
				{
					// A header without "xml" is treated as encrypted, and the data is decrypted
					// with PASSWORD before it is deserialized.
					if (!header.Contains("xml"))
					{
						data = StringCipher.Decrypt(data, PASSWORD);
					}
					userData = XML.DeserializeObject<T>(data);
					// An empty deserialization result is only logged here; the default data is
					// generated further down.
					if (userData == null || userData.Equals(default(T)))
					{
						ServerDebugLogManager.GetInstance().AddLogToServer(ServerDebugLogManager.LogType.CANT_DESERIALIZE, "Cannot Deserialize file : " + fileName + "\nThen generate a default Data");
					}
				}
				catch (Exception e)
				{
					// Decryption or parsing errors are reported to the server log and leave
					// userData unset, so the fallback below supplies default data.
					ServerDebugLogManager.GetInstance().AddLogToServer(ServerDebugLogManager.LogType.CANT_DESERIALIZE, "Error on Decrypt " + fileName + " file : " + e.Message);
				}
			}
			// This is also reached for a missing or empty file, so a missing, empty or unreadable
			// file yields generated default data.
			if (userData == null)
			{
				userData = Activator.CreateInstance<T>();
				userData.GenerateDefaultData();
			}
			return userData;
		}

		public void LoadUserXMLFileAsync(string name, Action<string> action)
		{
		}

		/// <summary>
		/// Asks the current Android activity for its files directory. If that call fails, the
		/// persistent data path is returned instead.
		/// </summary>
		private static string GetInternalAndroidPath()
		{
			string result = Application.persistentDataPath;
			using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					try
					{
						AndroidJavaObject filesDir = androidJavaObject.Call<AndroidJavaObject>("getFilesDir", new object[0]);
						result = filesDir.Call<string>("getAbsolutePath", new object[0]);
					}
					catch
					{
					}
				}
			}
			return result;
		}
	}
}
