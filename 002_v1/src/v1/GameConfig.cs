using System.Collections.Generic;
using UnityEngine;

namespace v1
{
	/// <summary>
	/// The game's settings, shipped as Resources/GameConfig.xml: prices, timings, the ticket
	/// rules, the score multipliers and the addresses the game talks to (the server's address
	/// and the public pages, which point at this machine). Null until the file has been read.
	/// </summary>
	public class GameConfig
	{
		public const string RESOURCE_NAME = "GameConfig";

		private static GameConfig instance;

		public static GameConfig inst
		{
			get
			{
				if (instance == null)
				{
					instance = XML.LoadResource<GameConfig>(RESOURCE_NAME, "GameConfig");
				}
				return instance;
			}
		}

		/// <summary>
		/// The game's server, e.g. http://127.0.0.1:18080.
		/// </summary>
		public string ServerAddress;

		public string FacebookUrl;

		public string FacebookUrlShort;

		/// <summary>
		/// The privacy page; "[VERSION]" is replaced by the game's version.
		/// </summary>
		public string PivacyURL;

		/// <summary>
		/// Seconds a web request may take.
		/// </summary>
		public float Timeout;

		/// <summary>
		/// Seconds the game screen waits once a level is decided before it shows the result.
		/// </summary>
		public float EndGameDelay;

		/// <summary>
		/// Gold price of the passports still missing at a gate, by the number already collected.
		/// </summary>
		public List<int> PassportSale = new List<int>();

		/// <summary>
		/// Gold price of refilling the hearts.
		/// </summary>
		public int HeartRefillPrice;

		/// <summary>
		/// Score multiplier by the length of the chained path: entry n is for n cubes; longer paths
		/// use the last entry.
		/// </summary>
		public List<float> ScoreMultiply = new List<float>();

		/// <summary>
		/// Gold of a new player.
		/// </summary>
		public int StartGold;

		/// <summary>
		/// Tickets (hearts) a stock holds, and the extra slots of the MoreHeartSlots charm.
		/// </summary>
		public int MaxTicket;

		public int MoreTicketSlots;

		/// <summary>
		/// Seconds for one ticket to refill.
		/// </summary>
		public int TicketRefillSeconds;

		/// <summary>
		/// Seconds the passport timer of a gate runs.
		/// </summary>
		public int PassportTime;

		public float GetScoreMultiply(int pathLength)
		{
			if (ScoreMultiply.Count == 0)
			{
				return 1f;
			}
			int index = Mathf.Clamp(pathLength, 0, ScoreMultiply.Count - 1);
			return ScoreMultiply[index];
		}

		/// <summary>
		/// A new heart refill price sent by a campaign.
		/// </summary>
		public static void ChangeHeartRefillPrice(int newPrice)
		{
			if (inst != null)
			{
				inst.HeartRefillPrice = newPrice;
			}
		}
	}
}
