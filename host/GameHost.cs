using System;
using System.Globalization;
using System.IO;
using System.Linq;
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
			new GameObject("SupportFriendService").AddComponent<v2.SupportFriendService>();
			AppsFlyerHelper.InitAndTrackAppLaunch("", "", UniqueIdentifiers.Inst.GetDeviceID());
			new GameObject("Main").AddComponent<Main>();
			Frames(2);
			if (level > 0)
			{
				// What a tap on the map does: the level is chosen and its brief opens.
				UserInfoManager.UserInfo.levelId = level;
				Main.inst.currentLevelData = LevelDataManager.GetLevelData(level);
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
		/// A click at the centre of the named object's collider (the object or one under it).
		/// </summary>
		public static void Tap(string path)
		{
			GameObject target = FindActive(path);
			if (target == null)
			{
				throw new ArgumentException("no active object " + path);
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
		/// names, and where its collider is on the screen.
		/// </summary>
		public static string Dump()
		{
			StringBuilder sb = new StringBuilder();
			foreach (GameObject o in EngineHost.AllObjects.Where(o => o.activeInHierarchy))
			{
				sb.Append(PathOf(o.transform));
				foreach (Collider collider in o.GetComponents<Collider>().Take(1))
				{
					// Where a pointer command reaches it, in screen pixels.
					Vector3 centre = collider.bounds.center;
					sb.Append("  at ").Append((int)(centre.x / Camera.UnitsPerPixel)).Append(' ').Append((int)(centre.y / Camera.UnitsPerPixel));
				}
				foreach (Component c in o.GetComponents<Component>())
				{
					string shown = Describe(c);
					if (shown != null)
					{
						sb.Append("  ").Append(c.GetType().Name).Append(' ').Append(shown);
					}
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
					return member + "=\"" + value + "\"";
				}
			}
			return null;
		}
	}
}
