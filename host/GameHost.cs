using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using v1;

namespace Host
{
	/// <summary>
	/// Plays Unity's part: makes the objects of the boot scene, runs the player loop and carries
	/// out the input commands. The tests boot through the same class.
	/// </summary>
	public static class GameHost
	{
		public const int FramesPerSecond = 30;

		/// <summary>
		/// Resets the engine over the data folder, makes the boot objects and runs the first frames,
		/// in which Main boots and the first scene loads.
		/// </summary>
		public static void Boot(string dataFolder, int level = 0)
		{
			Directory.CreateDirectory(dataFolder);
			EngineHost.Start(dataFolder);
			Camera.UnitsPerPixel = 1f / Main.APP_SCALE;
			GameServer.Start(GameConfig.inst.ServerAddress);
			new GameObject("RaygunExceptionHandler").AddComponent<RaygunExceptionHandler>().WorkInEditor = true;
			new GameObject("MainLoader").AddComponent<MainLoader>();
			new GameObject("SwrveComponent").AddComponent<SwrveComponent>().ResourcesUpdated = SwrvePluginHelper.GetInstance().UpdateResources;
			new GameObject("SceneManager").AddComponent<SceneManager>();
			PopupManager popupManager = new GameObject("PopupManager").AddComponent<PopupManager>();
			popupManager.popupShadowPrefab = (Transform)Resources.Load("Popups/PopupShadow", typeof(Transform));
			new GameObject("GoogleTime").AddComponent<GoogleTime>();
			new GameObject("FyberAdsManager").AddComponent<FyberAdsManager>();
			new GameObject("GoldStoreManager").AddComponent<v2.GoldStoreManager>();
			new GameObject("RateUsService").AddComponent<v2.RateUsService>();
			// The scene's values, as its comment names them.
			v2.SupportFriendService supportFriend = new GameObject("SupportFriendService").AddComponent<v2.SupportFriendService>();
			supportFriend.FirstLevelToUnlock = 5;
			supportFriend.NextLevelIncrement = 10;
			AppsFlyerHelper.InitAndTrackAppLaunch("", "", UniqueIdentifiers.Inst.GetDeviceID());
			new GameObject("Main").AddComponent<Main>();
			Frames(2);
			if (level > 0)
			{
				ChooseLevel(level);
			}
		}

		/// <summary>
		/// What a tap on a level of the map does: the level is chosen and its brief opens.
		/// </summary>
		public static void ChooseLevel(int level)
		{
			LevelData levelData = LevelDataManager.GetLevelData(level);
			if (levelData != null)
			{
				UserInfoManager.UserInfo.levelId = level;
				Main.inst.currentLevelData = levelData;
				PopupManager.inst.SpawnPopup(POPUP_TYPE.BriefPopup);
				Frames(1);
			}
		}

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++)
			{
				EngineHost.Frame();
			}
		}

		public static void Wait(float seconds)
		{
			Frames((int)Math.Ceiling(seconds * FramesPerSecond));
		}

		/// <summary>
		/// Carries out one command line; false for quit.
		/// </summary>
		public static bool Run(string line, TextWriter output)
		{
			string[] parts = line.Trim().Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0 || parts[0].StartsWith("#"))
			{
				return true;
			}
			string arg = parts.Length > 1 ? parts[1].Trim() : "";
			switch (parts[0])
			{
				case "down":
					Pointer(arg, true);
					break;
				case "move":
					Pointer(arg, true);
					break;
				case "up":
					Pointer(arg, false);
					break;
				case "tap":
					Tap(arg);
					break;
				case "key":
					Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
					Frames(1);
					break;
				case "wait":
					Wait(float.Parse(arg, CultureInfo.InvariantCulture));
					break;
				case "dump":
					output.Write(Dump());
					break;
				case "popup":
					Popup(arg, output);
					break;
				case "add":
					int cut = arg.LastIndexOf(' ');
					if (EngineHost.AddSceneComponent(MakePath(arg.Substring(0, cut)), arg.Substring(cut + 1)) == null)
					{
						output.WriteLine("no class " + arg.Substring(cut + 1));
					}
					break;
				case "send":
					Send(arg, output);
					break;
				case "level":
					ChooseLevel(int.Parse(arg));
					break;
				case "quit":
					return false;
				default:
					output.WriteLine("unknown command: " + line);
					break;
			}
			return !Application.QuitRequested;
		}

		private static void Pointer(string arg, bool pressed)
		{
			string[] xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			Input.SetPointer(new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture)), pressed);
			Frames(1);
		}

		/// <summary>
		/// What a button of the map scene does: opens the popup of that POPUP_TYPE or prefab name,
		/// with the optional param.
		/// </summary>
		private static void Popup(string arg, TextWriter output)
		{
			string[] words = arg.Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
			string param = words.Length > 1 ? words[1] : "";
			POPUP_TYPE type;
			if (Enum.TryParse(words[0], out type))
			{
				PopupManager.inst.SpawnPopup(type, param);
				return;
			}
			Transform prefab = (Transform)Resources.Load("Popups/" + words[0], typeof(Transform));
			if (prefab.GetComponents<BasePopup>().Length > 0)
			{
				PopupManager.inst.SpawnPopup(prefab, param);
			}
			else
			{
				output.WriteLine("no popup " + words[0]);
			}
		}

		/// <summary>
		/// The object at that path of nested names, made where missing.
		/// </summary>
		private static GameObject MakePath(string path)
		{
			GameObject found = EngineHost.AllObjects.FirstOrDefault(o => PathOf(o.transform) == path);
			if (found != null)
			{
				return found;
			}
			int slash = path.LastIndexOf('/');
			GameObject made = new GameObject(path.Substring(slash + 1));
			if (slash > 0)
			{
				made.transform.SetParent(MakePath(path.Substring(0, slash)).transform, false);
			}
			return made;
		}

		/// <summary>
		/// What a button or a scene wired in the editor does: calls the method on the components of
		/// the object, each argument taken as the type of the method's parameter: the path of an
		/// active object passes that object (its Transform, or its component of that type), "-"
		/// null. A value the method returns is printed.
		/// </summary>
		private static void Send(string arg, TextWriter output)
		{
			string[] words = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			GameObject target = Need(words[0]);
			if (target == null)
			{
				return;
			}
			bool received = false;
			foreach (MonoBehaviour c in target.GetComponents<MonoBehaviour>())
			{
				MethodInfo method = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(m => m.Name == words[1] && m.GetParameters().Length == words.Length - 2);
				if (method == null)
				{
					continue;
				}
				received = true;
				object[] values = method.GetParameters().Select((p, i) => Argument(words[i + 2], p.ParameterType)).ToArray();
				try
				{
					object result = method.Invoke(c, values);
					if (result is System.Collections.IEnumerator routine)
					{
						c.StartCoroutine(routine);
					}
					else if (method.ReturnType != typeof(void))
					{
						output.WriteLine(result ?? "null");
					}
				}
				catch (TargetInvocationException e)
				{
					Debug.LogException(e.InnerException, c);
				}
			}
			if (!received)
			{
				Debug.LogError("SendMessage " + words[1] + " has no receiver!");
			}
		}

		private static object Argument(string word, Type type)
		{
			if (word == "-")
			{
				return null;
			}
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject named = Need(word);
				return named == null || type == typeof(GameObject) ? named : (object)named.GetComponent(type);
			}
			return type.IsEnum ? Enum.Parse(type, word) : Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// The active object at the path; a path that matches nothing is an error in the log, as a
		/// click on nothing does nothing.
		/// </summary>
		private static GameObject Need(string path)
		{
			GameObject found = FindActive(path);
			if (found == null)
			{
				Debug.LogError("no active object " + path);
			}
			return found;
		}

		/// <summary>
		/// A click at the centre of the named object's collider (the object or one under it).
		/// </summary>
		public static void Tap(string path)
		{
			GameObject target = Need(path);
			if (target == null)
			{
				return;
			}
			Collider collider = target.GetComponentInChildren<Collider>();
			Vector3 centre = collider != null ? collider.bounds.center : target.transform.position;
			Vector2 screen = new Vector2(centre.x / Camera.UnitsPerPixel, centre.y / Camera.UnitsPerPixel);
			Input.SetPointer(screen, true);
			Frames(1);
			Input.SetPointer(screen, false);
			Frames(1);
		}

		/// <summary>
		/// The active object whose path ends with the given one ("ButtonOK/Anim/Sprite").
		/// </summary>
		public static GameObject FindActive(string path)
		{
			return EngineHost.AllObjects.Where(o => o.activeInHierarchy).FirstOrDefault(o => ("/" + PathOf(o.transform)).EndsWith("/" + path));
		}

		public static string PathOf(Transform t)
		{
			return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
		}

		/// <summary>
		/// The text stand-in for the renderer: each active object with its texts, sprite and clip
		/// names, and where it is on the screen if it shows one of these or has a collider.
		/// </summary>
		public static string Dump()
		{
			StringBuilder sb = new StringBuilder();
			foreach (GameObject o in EngineHost.AllObjects.Where(o => o.activeInHierarchy))
			{
				sb.Append(PathOf(o.transform));
				bool draws = false;
				foreach (Component c in o.GetComponents<Component>())
				{
					string shown = Describe(c);
					if (shown != null)
					{
						sb.Append("  ").Append(c.GetType().Name).Append(' ').Append(shown);
						draws = true;
					}
				}
				// Where a pointer command reaches it, in screen pixels: its collider's centre, or where it is drawn.
				Collider collider = o.GetComponents<Collider>().FirstOrDefault();
				if (collider != null || draws)
				{
					Vector3 centre = collider != null ? collider.bounds.center : o.transform.position;
					sb.Append("  at ").Append((int)(centre.x / Camera.UnitsPerPixel)).Append(' ').Append((int)(centre.y / Camera.UnitsPerPixel));
					int turned = (int)o.transform.eulerAngles.z;
					sb.Append(turned != 0 ? "  turned " + turned : "");
				}
				sb.AppendLine();
			}
			return sb.ToString();
		}

		private static string Describe(Component c)
		{
			foreach (string member in new[] { "text", "spriteName", "clipName", "PlayingClip" })
			{
				var property = c.GetType().GetProperty(member);
				object value = property != null ? property.GetValue(c) : null;
				if (value != null && value.ToString() != "")
				{
					return member + "=\"" + value.ToString().Replace("\n", "\\n") + "\"";
				}
			}
			return null;
		}
	}
}
