// Stand-in for the Unity engine's Application, Debug and PlayerPrefs, written for this project.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaCarrierDataNetwork = 1,
		ReachableViaLocalAreaNetwork = 2
	}

	public enum LogType
	{
		Error = 0,
		Assert = 1,
		Warning = 2,
		Log = 3,
		Exception = 4
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		// Stand-in only: set by Quit().
		public static bool QuitRequested { get; set; }

		public static string dataPath { get; private set; } = Path.Combine(AppContext.BaseDirectory, "Data", "Project", "Assets");
		public static string persistentDataPath { get; private set; } = Path.Combine(AppContext.BaseDirectory, "Data");
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
		/// <summary>
		/// These are fixed answers: every run counts as playing in the Windows editor, whereas
		/// Unity reports the platform it actually runs on and whether it is the editor.
		/// </summary>
		public static bool isEditor { get { return true; } }
		public static bool isPlaying { get { return true; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.WindowsEditor; } }
		public static string version { get; set; } = "1.0";
		/// <summary>
		/// This is settable here, and Reset puts it back to the local network; in Unity this
		/// property is read-only and follows the device's connection.
		/// </summary>
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static List<string> OpenedUrls { get; } = new List<string>();

		internal static void Reset(string dataFolder)
		{
			string folder = Path.GetFullPath(dataFolder);
			Directory.CreateDirectory(folder);
			persistentDataPath = folder;
			dataPath = Path.Combine(folder, "Project", "Assets");
			Directory.CreateDirectory(dataPath);
			QuitRequested = false;
			logMessageReceived = null;
			OpenedUrls.Clear();
			internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}

		internal static bool HasLogHandler
		{
			get { return logMessageReceived != null; }
		}

		internal static void RaiseLog(string condition, string stackTrace, LogType type)
		{
			LogCallback handler = logMessageReceived;
			if (handler == null)
				return;
			try
			{
				handler(condition, stackTrace, type);
			}
			catch (Exception e)
			{
				Console.Out.WriteLine("[Exception] in logMessageReceived: " + e);
			}
		}

		/// <summary>
		/// This only records the address and logs it, whereas Unity hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url)
		{
			OpenedUrls.Add(url);
			Debug.Log("Application.OpenURL: " + url);
		}

		/// <summary>
		/// This only sets QuitRequested and logs, whereas a built Unity player closes the
		/// application.
		/// </summary>
		public static void Quit()
		{
			QuitRequested = true;
			Debug.Log("Application.Quit");
		}
	}

	public static class Debug
	{
		static readonly object s_Lock = new object();
		[ThreadStatic]
		static bool s_InLog;

		public static bool isDebugBuild { get { return true; } }

		static void Write(LogType type, string message, string stackTrace)
		{
			string level = type == LogType.Log ? "Log" : type == LogType.Warning ? "Warning" : type == LogType.Exception ? "Exception" : type == LogType.Assert ? "Assert" : "Error";
			lock (s_Lock)
				Console.Out.WriteLine("[" + level + "] " + message);
			if (s_InLog)
				return;
			s_InLog = true;
			try
			{
				if (Application.HasLogHandler)
					Application.RaiseLog(message, stackTrace ?? Environment.StackTrace, type);
			}
			finally
			{
				s_InLog = false;
			}
		}

		static string Text(object message)
		{
			return message == null ? "Null" : Convert.ToString(message, CultureInfo.InvariantCulture);
		}

		public static void Log(object message) { Write(LogType.Log, Text(message), null); }
		/// <summary>
		/// The context is dropped, whereas in Unity it links the console entry to that object.
		/// </summary>
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Write(LogType.Warning, Text(message), null); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Write(LogType.Error, Text(message), null); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
		public static void LogFormat(Object context, string format, params object[] args) { Log(string.Format(format, args)); }
		public static void LogWarningFormat(string format, params object[] args) { LogWarning(string.Format(format, args)); }
		public static void LogWarningFormat(Object context, string format, params object[] args) { LogWarning(string.Format(format, args)); }

		public static void LogException(Exception exception)
		{
			LogException(exception, null);
		}

		public static void LogException(Exception exception, Object context)
		{
			Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message + (context is Object && Object.IsAlive(context) ? " (in " + context.name + ")" : "") + Environment.NewLine + exception.StackTrace, exception.StackTrace);
		}

		/// <summary>
		/// This only logs, whereas Unity pauses the editor.
		/// </summary>
		public static void Break()
		{
			Log("Debug.Break");
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_Values = new Dictionary<string, object>();
		static string s_File;

		// Loads the prefs of a data folder: one "key<TAB>type<TAB>value" a line, values escaped.
		internal static void Load(string file)
		{
			s_File = file;
			s_Values.Clear();
			if (!File.Exists(file))
				return;
			foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3)
					continue;
				string key = Unescape(parts[0]);
				string value = Unescape(parts[2]);
				if (parts[1] == "int")
					s_Values[key] = int.Parse(value, CultureInfo.InvariantCulture);
				else if (parts[1] == "float")
					s_Values[key] = float.Parse(value, CultureInfo.InvariantCulture);
				else
					s_Values[key] = value;
			}
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					b.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				}
				else
					b.Append(c);
			}
			return b.ToString();
		}

		public static void Save()
		{
			if (s_File == null)
				return;
			StringBuilder b = new StringBuilder();
			foreach (KeyValuePair<string, object> p in s_Values)
			{
				string type = p.Value is int ? "int" : p.Value is float ? "float" : "string";
				string value = p.Value is float ? ((float)p.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(p.Value, CultureInfo.InvariantCulture);
				b.Append(Escape(p.Key)).Append('\t').Append(type).Append('\t').Append(Escape(value)).Append('\n');
			}
			Directory.CreateDirectory(Path.GetDirectoryName(s_File));
			File.WriteAllText(s_File, b.ToString(), new UTF8Encoding(false));
		}

		/// <summary>
		/// Every change is written to the file at once, whereas Unity keeps changes in memory until
		/// Save is called or the application quits.
		/// </summary>
		static void Set(string key, object value)
		{
			s_Values[key] = value;
			Save();
		}

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }

		public static int GetInt(string key, int defaultValue = 0)
		{
			object v;
			return s_Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0f)
		{
			object v;
			return s_Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "")
		{
			object v;
			return s_Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static bool HasKey(string key)
		{
			return s_Values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			if (s_Values.Remove(key))
				Save();
		}

		public static void DeleteAll()
		{
			s_Values.Clear();
			Save();
		}
	}
}
