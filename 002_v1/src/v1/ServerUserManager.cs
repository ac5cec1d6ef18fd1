using UnityEngine;

namespace v1
{
	/// <summary>
	/// The player's account on the game's server and what comes with it. For now it holds the
	/// gift manager. A boot object: made on first use and kept across scenes.
	/// </summary>
	public class ServerUserManager : MonoBehaviour
	{
		private static ServerUserManager instance;

		public static ServerUserManager inst
		{
			get
			{
				if (instance == null)
				{
					new GameObject("ServerUserManager").AddComponent<ServerUserManager>();
				}
				return instance;
			}
		}

		public GiftManager giftManager;

		void Awake()
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
			giftManager = new GiftManager();
		}
	}
}
