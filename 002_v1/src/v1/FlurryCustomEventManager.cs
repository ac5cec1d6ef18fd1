using UnityEngine;

namespace v1
{
	/// <summary>
	/// The Flurry custom events; each is written to the log.
	/// </summary>
	public class FlurryCustomEventManager
	{
		private static FlurryCustomEventManager instance;

		public static FlurryCustomEventManager inst
		{
			get
			{
				if (instance == null)
				{
					instance = new FlurryCustomEventManager();
				}
				return instance;
			}
		}

		/// <summary>
		/// Logs the event with the level being played.
		/// </summary>
		public void LogEventWithLevelNumber(string eventName)
		{
			Debug.Log("Flurry " + eventName + " LevelNumber=" + UserInfoManager.UserInfo.levelId);
		}
	}
}
