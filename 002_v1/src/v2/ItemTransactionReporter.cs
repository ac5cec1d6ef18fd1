using System;
using System.Collections.Generic;
using UnityEngine;

namespace v2
{
	/// <summary>
	/// Reports the items the player gets for gold (boosters, charms, a chapter, a daily spin) to
	/// the game's server, which keeps the player's item ledger. The reports wait in Pending until
	/// a server session takes them; IsInitialised tells whether one does, and
	/// OnCompleteTransactionSync is raised when it has stored them. There is no server session
	/// yet, so the reports are only kept.
	/// </summary>
	public class ItemTransactionReporter
	{
		public enum ItemType
		{
			InGameBooster,
			PermanentBooster,
			DailyReward,
			ChapterUnlock
		}

		/// <summary>
		/// One report: what kind, which items, for how much gold.
		/// </summary>
		public class ItemTransaction
		{
			public ItemType type;

			public string[] items;

			public int cost;

			public DateTime time;
		}

		private static ItemTransactionReporter instance;

		public static ItemTransactionReporter GetInstance()
		{
			if (instance == null)
			{
				instance = new ItemTransactionReporter();
			}
			return instance;
		}

		public event Action OnCompleteTransactionSync;

		public readonly List<ItemTransaction> Pending = new List<ItemTransaction>();

		/// <summary>
		/// True once a server session takes the reports.
		/// </summary>
		public bool IsInitialised
		{
			get
			{
				return false;
			}
		}

		public void ReportItemTransaction<T>(ItemType type, T item, int cost = 0)
		{
			ReportItemTransaction(type, new string[] { Convert.ToString(item) }, cost);
		}

		public void ReportItemTransaction<T>(ItemType type, T[] items)
		{
			string[] names = Array.ConvertAll(items, i => Convert.ToString(i));
			ReportItemTransaction(type, names, 0);
		}

		private void ReportItemTransaction(ItemType type, string[] items, int cost)
		{
			Pending.Add(new ItemTransaction { type = type, items = items, cost = cost, time = DateTime.UtcNow });
			Debug.Log("ItemTransactionReporter " + type + ": " + string.Join(",", items) + (cost > 0 ? " for " + cost + " gold" : ""));
		}
	}
}
