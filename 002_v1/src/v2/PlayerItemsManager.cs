using System.Collections.Generic;
using UnityEngine;

namespace v2
{
	/// <summary>
	/// Asks the game's server to add to the player's items what the game gave locally (gold from
	/// a video reward). The requests wait in PendingGoldRequests until a server session takes
	/// them; there is none yet.
	/// </summary>
	public class PlayerItemsManager
	{
		/// <summary>
		/// Gold given, and why.
		/// </summary>
		public class GoldRequest
		{
			public int amount;

			public string reason;
		}

		private static PlayerItemsManager instance;

		public static PlayerItemsManager GetInstance()
		{
			if (instance == null)
			{
				instance = new PlayerItemsManager();
			}
			return instance;
		}

		public readonly List<GoldRequest> PendingGoldRequests = new List<GoldRequest>();

		public void ServerRequestRewardGold(int amount, string reason)
		{
			PendingGoldRequests.Add(new GoldRequest { amount = amount, reason = reason });
			Debug.Log("PlayerItemsManager.ServerRequestRewardGold " + amount + " (" + reason + ")");
		}
	}
}
