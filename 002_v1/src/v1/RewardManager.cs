using System.Collections.Generic;
using UnityEngine;

namespace v1
{
	/// <summary>
	/// Gives rewards: gold to the wallet, boosters as gifts, hearts as tickets, unlimited hearts
	/// (Value in seconds) and charms as the player's state. A reward for an action at a level
	/// (the first finish of a level) is given once; without a list, the rewards are those that
	/// Resources/LevelRewards.xml names for it.
	/// </summary>
	public class RewardManager
	{
		public const string RESOURCE_NAME = "LevelRewards";

		/// <summary>
		/// The reward pack (a RewardPackData name) for an action at a level.
		/// </summary>
		public class LevelReward
		{
			[System.Xml.Serialization.XmlAttribute]
			public ActionType action;

			[System.Xml.Serialization.XmlAttribute]
			public int level;

			[System.Xml.Serialization.XmlAttribute]
			public string pack;
		}

		private static RewardManager instance;

		public static RewardManager inst
		{
			get
			{
				if (instance == null)
				{
					instance = new RewardManager();
				}
				return instance;
			}
		}

		private readonly List<LevelReward> levelRewards = new List<LevelReward>();

		private RewardManager()
		{
			TextAsset levelRewardsAsset = Resources.Load(RESOURCE_NAME, typeof(TextAsset)) as TextAsset;
			if (levelRewardsAsset != null)
			{
				levelRewards = XML.DeserializeObject<List<LevelReward>>(levelRewardsAsset.text);
			}
		}

		/// <summary>
		/// Gives the rewards of an action at a level, once; false when they were given before.
		/// </summary>
		public bool RedeemReward(ActionType actionType, int level, List<Reward> rewards = null)
		{
			// A seasonal event numbers its levels from 1 as well: its rewards are kept apart.
			string key = "Redeemed_" + actionType + "_" + level + (SeasonalEventManager.GetInstance().IsUserInSeasonalEvent ? "_" + SeasonalEventManager.GetInstance().CurrentSeasonalEvent.EventName : "");
			if (!PersistentStorage.SetStringIfNotExist(key, "true"))
			{
				return false;
			}
			if (rewards == null)
			{
				rewards = new List<Reward>();
				foreach (LevelReward levelReward in levelRewards.FindAll(r => r.action == actionType && r.level == level))
				{
					rewards.AddRange(new RewardPackData { RewardType = levelReward.pack }.GetRewardData());
				}
			}
			foreach (Reward reward in rewards)
			{
				reward.ActionType = actionType;
				reward.Level = level;
			}
			GiveRewards(rewards);
			return true;
		}

		/// <summary>
		/// Gives each reward of the list.
		/// </summary>
		public void GiveRewards(List<Reward> rewards)
		{
			foreach (Reward reward in rewards)
			{
				Debug.Log("RewardManager: " + reward.Value + " " + reward.RewardType + " for " + reward.ActionType);
				switch (reward.RewardType)
				{
					case RewardType.GOLD:
						MainLoader.Instance.Wallet.AddGold(reward.Value, Wallet.GoldChangeReason.Reward);
						break;
					case RewardType.Heart:
						UserInfoManager.UserInfo.AddTicket(reward.Value);
						break;
					case RewardType.freezeTime:
						UserInfoManager.UserInfo.freezeTime = true;
						break;
					case RewardType.lifeFlurry:
						UserInfoManager.UserInfo.SetMoreTicket(true);
						break;
					case RewardType.unlimitedHeart:
						UserInfoManager.UserInfo.UnlimitedHeart.AddDuration(reward.Value);
						break;
					default:
						ServerUserManager.inst.giftManager.AddGift(reward.RewardType.ToString(), null, reward.Value);
						break;
				}
			}
			UserInfoManager.Save();
		}
	}
}
