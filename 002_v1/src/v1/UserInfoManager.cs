using io;
using UnityEngine;

namespace v1
{
	/// <summary>
	/// Holds the player's saved state (UserInfo) and writes it to the user file through
	/// IOManager. The file is read when the game boots (Load) or on first use.
	/// </summary>
	public static class UserInfoManager
	{
		public const string FILE_NAME = "UserInfo.xml";

		private static UserInfo userInfo;

		public static UserInfo UserInfo
		{
			get
			{
				if (userInfo == null)
				{
					Load();
				}
				return userInfo;
			}
		}

		/// <summary>
		/// Reads the saved state; a missing or unreadable file gives a new player's state.
		/// </summary>
		public static void Load()
		{
			userInfo = IOManager.Instance.LoadUserXMLFile<UserInfo>(FILE_NAME);
		}

		public static void Save()
		{
			if (!IOManager.Instance.SaveUserXMLFile(FILE_NAME, UserInfo))
			{
				Debug.LogError("UserInfoManager.Save: " + FILE_NAME + " was not written");
			}
		}
	}
}
