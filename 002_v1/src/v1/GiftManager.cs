using System.Collections.Generic;
using io;
using UnityEngine;

namespace v1
{
	/// <summary>
	/// The gifts the player holds (boosters given by rewards, friends or packs), counted per gift
	/// key and level (GiftData; a gift with no level serves any level), and the record of every
	/// gift added and used (GiftTransactionList) for the server. Both are saved as user files at
	/// each change. Reached through ServerUserManager.inst.giftManager.
	/// </summary>
	public class GiftManager
	{
		public const string GIFTS_FILE_NAME = "Gifts.xml";

		public const string TRANSACTIONS_FILE_NAME = "GiftTransactions.xml";

		/// <summary>
		/// The saved counts.
		/// </summary>
		public class GiftStock : IUserData
		{
			public List<GiftData> gifts;

			public void GenerateDefaultData()
			{
				gifts = new List<GiftData>();
			}
		}

		private readonly GiftStock stock;

		private readonly GiftTransactionList transactions;

		public GiftManager()
		{
			stock = IOManager.Instance.LoadUserXMLFile<GiftStock>(GIFTS_FILE_NAME);
			transactions = IOManager.Instance.LoadUserXMLFile<GiftTransactionList>(TRANSACTIONS_FILE_NAME);
		}

		public void AddGift(string giftType, int? levelId = null, int numOfGiftParam = 1)
		{
			if (numOfGiftParam <= 0)
			{
				return;
			}
			GiftData gift = stock.gifts.Find(g => g.GiftType == giftType && g.LevelId == levelId);
			if (gift == null)
			{
				gift = new GiftData { GiftType = giftType, LevelId = levelId };
				stock.gifts.Add(gift);
			}
			gift.Quantity += numOfGiftParam;
			for (int i = 0; i < numOfGiftParam; i++)
			{
				transactions.CreateAddGift(giftType, levelId);
			}
			Debug.Log("GiftManager.AddGift " + giftType + " x" + numOfGiftParam + (levelId.HasValue ? " for level " + levelId : ""));
			Save();
		}

		/// <summary>
		/// Gifts of a key usable at a level: those of that level and those of no level.
		/// </summary>
		public int GetGiftCount(string giftType, int? levelId = null)
		{
			int count = 0;
			foreach (GiftData gift in stock.gifts)
			{
				if (gift.GiftType == giftType && (gift.LevelId == null || gift.LevelId == levelId))
				{
					count += gift.Quantity;
				}
			}
			return count;
		}

		/// <summary>
		/// Takes gifts, those of the level first; false, and nothing taken, when there are not
		/// enough.
		/// </summary>
		public bool UseGift(string giftType, int? levelId = null, int numOfGiftParam = 1)
		{
			if (GetGiftCount(giftType, levelId) < numOfGiftParam)
			{
				return false;
			}
			int left = numOfGiftParam;
			foreach (GiftData gift in stock.gifts.FindAll(g => g.GiftType == giftType && g.LevelId != null && g.LevelId == levelId))
			{
				left -= Take(gift, left);
			}
			foreach (GiftData gift in stock.gifts.FindAll(g => g.GiftType == giftType && g.LevelId == null))
			{
				left -= Take(gift, left);
			}
			stock.gifts.RemoveAll(g => g.Quantity <= 0);
			for (int i = 0; i < numOfGiftParam; i++)
			{
				transactions.CreateUseGift(giftType, levelId);
			}
			Debug.Log("GiftManager.UseGift " + giftType + " x" + numOfGiftParam);
			Save();
			return true;
		}

		private static int Take(GiftData gift, int wanted)
		{
			int taken = Mathf.Min(gift.Quantity, wanted);
			gift.Quantity -= taken;
			return taken;
		}

		private void Save()
		{
			if (!IOManager.Instance.SaveUserXMLFile(GIFTS_FILE_NAME, stock) || !IOManager.Instance.SaveUserXMLFile(TRANSACTIONS_FILE_NAME, transactions))
			{
				Debug.LogError("GiftManager: the gifts were not saved");
			}
		}
	}
}
