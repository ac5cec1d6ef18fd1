using System;
using System.Collections.Generic;
using UnityEngine;
using v2;

namespace v1
{
	/// <summary>
	/// The boosters: their settings (BoosterData, read from Resources), the pre-game boosters
	/// chosen for a level, the in-game booster selected and the use of one, paid with a gift the
	/// player holds or else with gold.
	/// </summary>
	public class BoosterManager
	{
		/// <summary>
		/// A booster given with a continue, with how many of it.
		/// </summary>
		public class BonusBooster
		{
			public BoosterTypeDef boosterType;

			public int boosterQuantity;
		}

		private static BoosterManager instance;

		public static BoosterManager inst
		{
			get
			{
				if (instance == null)
				{
					instance = new BoosterManager();
				}
				return instance;
			}
		}

		/// <summary>
		/// The pre-game boosters chosen in the brief popup, kept for a replay of PreBoostersLevel.
		/// </summary>
		public List<BoosterTypeDef> PreBoosters = new List<BoosterTypeDef>();

		public int PreBoostersLevel;

		private readonly BoosterData data;

		private readonly List<BoosterTypeDef> selectedInGameBoosters = new List<BoosterTypeDef>();

		private BoosterManager()
		{
			data = XML.LoadResource<BoosterData>(BoosterData.RESOURCE_NAME, "BoosterManager") ?? new BoosterData();
		}

		public Booster GetBooster(BoosterTypeDef type)
		{
			return data.Boosters.Find(b => b.BoosterType == type);
		}

		/// <summary>
		/// The boosters a level offers for a usage (BoosterUsageTypeDef.StartGame or InGame), by
		/// its objective and constraint; a level whose objective has no entry of its own gets the
		/// entry of its constraint.
		/// </summary>
		public List<BoosterTypeDef> GetAvailableBooster(LevelData.OBJECTIVE objective, LevelData.CONSTRAINT constraint, int usageType)
		{
			BoosterConfig config = data.Configs.Find(c => c.Objective == objective && c.Constraint == constraint);
			if (config == null)
			{
				config = data.Configs.Find(c => c.Constraint == constraint);
			}
			List<BoosterTypeDef> boosters = new List<BoosterTypeDef>();
			if (config != null)
			{
				BoosterTypeDef[] list = usageType == BoosterUsageTypeDef.InGame ? config.InGameBooster : config.StartGameBooster;
				if (list != null)
				{
					boosters.AddRange(list);
				}
			}
			return boosters;
		}

		public void SelectInGameBooster(BoosterTypeDef type)
		{
			if (!selectedInGameBoosters.Contains(type))
			{
				selectedInGameBoosters.Add(type);
			}
		}

		public bool IsAnyActiveInGameBooster()
		{
			return selectedInGameBoosters.Count > 0;
		}

		public void RemoveAllInGameBooster()
		{
			selectedInGameBoosters.Clear();
		}

		/// <summary>
		/// Uses one booster: a gift of it when the player holds one, otherwise its price in gold.
		/// Short of gold, the gold store opens first (as the brief's booster buttons do) and the
		/// answer comes once it has closed. The result is false, and nothing taken, when there is
		/// neither.
		/// </summary>
		public void UseInGameBooster(BoosterTypeDef type, Action<bool> result, LevelData levelData, bool isEndGame = false)
		{
			Booster booster = GetBooster(type);
			if (booster != null && UserInfoManager.UserInfo.gold < booster.Cost && GiftCount(type) <= 0)
			{
				PopupManager.inst.SpawnSpecialPopup(POPUP_TYPE.StorePopup, type.ToString(), closed => UseNow(type, result, levelData, isEndGame));
				return;
			}
			UseNow(type, result, levelData, isEndGame);
		}

		private void UseNow(BoosterTypeDef type, Action<bool> result, LevelData levelData, bool isEndGame)
		{
			JCCustomEvents.BoosterFromScreenType screen = isEndGame ? JCCustomEvents.BoosterFromScreenType.ENDGAME : JCCustomEvents.BoosterFromScreenType.INGAME;
			string giftKey;
			bool used = BoosterData.BoosterDict.TryGetValue(type, out giftKey) && ServerUserManager.inst.giftManager.UseGift(giftKey, null, 1);
			if (!used)
			{
				Booster booster = GetBooster(type);
				if (booster != null && MainLoader.Instance.Wallet.SpendGold(booster.Cost, type.ToString(), Wallet.GoldChangeReason.DefaultSpend))
				{
					ItemTransactionReporter.GetInstance().ReportItemTransaction(ItemTransactionReporter.ItemType.InGameBooster, SmallCapsFirstLetter(type.ToString()), booster.Cost);
					GetBoosterAnalyticEvent(type, screen, levelData);
					used = true;
				}
			}
			if (used)
			{
				UseBoosterAnalyticEvent(type, levelData);
				UserInfoManager.Save();
			}
			else
			{
				Debug.Log("BoosterManager.UseInGameBooster " + type + ": no gift and not enough gold");
			}
			if (result != null)
			{
				result(used);
			}
		}

		/// <summary>
		/// How many of the booster the player holds as gifts.
		/// </summary>
		public int GiftCount(BoosterTypeDef type)
		{
			string giftKey;
			return BoosterData.BoosterDict.TryGetValue(type, out giftKey) ? ServerUserManager.inst.giftManager.GetGiftCount(giftKey) : 0;
		}

		/// <summary>
		/// The bonus boosters of the next continue: those of the highest entry whose retry count
		/// has been reached.
		/// </summary>
		public List<BonusBooster> GetBonusContinueBooster(int retry)
		{
			BoosterData.BonusContinue best = null;
			foreach (BoosterData.BonusContinue entry in data.BonusContinues)
			{
				if (entry.retry <= retry && (best == null || entry.retry > best.retry))
				{
					best = entry;
				}
			}
			return best == null ? new List<BonusBooster>() : new List<BonusBooster>(best.boosters);
		}

		/// <summary>
		/// A new gold price for a booster, named by its type or its server name.
		/// </summary>
		public void OverrideBoosterPrice(string boosterName, int newPrice)
		{
			Booster booster = data.Boosters.Find(b => string.Equals(b.BoosterType.ToString(), boosterName, StringComparison.OrdinalIgnoreCase)
				|| string.Equals(b.ServerBoosterName, boosterName, StringComparison.OrdinalIgnoreCase));
			if (booster == null)
			{
				Debug.LogError("BoosterManager.OverrideBoosterPrice: no booster " + boosterName);
				return;
			}
			booster.Cost = newPrice;
		}

		/// <summary>
		/// "RemoveOneFruit" -> "removeOneFruit": the name as gift keys and reports spell it.
		/// </summary>
		public string SmallCapsFirstLetter(string str)
		{
			if (!string.IsNullOrEmpty(str))
			{
				if (str.Length > 1)
				{
					return str.Substring(0, 1).ToLower() + str.Substring(1);
				}
				return str.ToLower();
			}
			return str;
		}

		//=============================================
		// ANALYTICS
		//=============================================

		/// <summary>
		/// A booster bought for gold.
		/// </summary>
		public void GetBoosterAnalyticEvent(BoosterTypeDef type, JCCustomEvents.BoosterFromScreenType screen, LevelData levelData)
		{
			Debug.Log("BoosterManager.GetBoosterAnalyticEvent " + type + " " + screen + " level " + LevelId(levelData));
		}

		/// <summary>
		/// A booster chosen.
		/// </summary>
		public void SelectBoosterAnalyticEvent(BoosterTypeDef type, JCCustomEvents.BoosterFromScreenType screen, LevelData levelData)
		{
			Debug.Log("BoosterManager.SelectBoosterAnalyticEvent " + type + " " + screen + " level " + LevelId(levelData));
		}

		/// <summary>
		/// A booster used.
		/// </summary>
		public void UseBoosterAnalyticEvent(BoosterTypeDef type, LevelData levelData)
		{
			Debug.Log("BoosterManager.UseBoosterAnalyticEvent " + type + " level " + LevelId(levelData));
		}

		private static string LevelId(LevelData levelData)
		{
			return levelData == null ? "-" : levelData.id.ToString();
		}
	}
}
