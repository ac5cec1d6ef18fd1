using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace v1
{
	/// <summary>
	/// The daily reward wheel: draws a slot for a spin (free, gold or ads), gives its rewards,
	/// and keeps the free spin's cooldown (the time of the last free spin, in PersistentStorage).
	/// </summary>
	public class DailyRewardController
	{
		public const string LAST_FREE_SPIN_KEY = "DailyRewardLastFreeSpin";

		private readonly DailyReward data;

		public DailyRewardController()
		{
			data = XML.LoadResource<DailyReward>(DailyReward.RESOURCE_NAME, "DailyRewardController") ?? new DailyReward();
		}

		public List<DailyReward.RandomRewardData> GetRewardListByTrigger(RandomRewardTrigger trigger)
		{
			switch (trigger)
			{
				case RandomRewardTrigger.GOLD:
					return data.gold;
				case RandomRewardTrigger.ADS:
					return data.ads;
				default:
					return data.free;
			}
		}

		/// <summary>
		/// True while the last free spin is less than the cooldown ago.
		/// </summary>
		public bool IsOnCooldown()
		{
			if (!PersistentStorage.Exists(LAST_FREE_SPIN_KEY))
			{
				return false;
			}
			DateTime last = DateTime.Parse(PersistentStorage.GetString(LAST_FREE_SPIN_KEY), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
			return DateTime.UtcNow < last.AddSeconds(data.cooldownSeconds);
		}

		/// <summary>
		/// The free spin: a slot drawn and given, and the cooldown started; null while on
		/// cooldown.
		/// </summary>
		public void GetCooldownReward(Action<DailyReward.RandomRewardData> callback)
		{
			if (IsOnCooldown())
			{
				callback(null);
				return;
			}
			PersistentStorage.SetString(LAST_FREE_SPIN_KEY, DateTime.UtcNow.ToString("o", CultureInfo.InvariantCulture));
			callback(GetRandomReward(RandomRewardTrigger.FREE));
		}

		/// <summary>
		/// A slot drawn by its chance among those of the trigger, and its rewards given.
		/// </summary>
		public DailyReward.RandomRewardData GetRandomReward(RandomRewardTrigger trigger)
		{
			List<DailyReward.RandomRewardData> list = GetRewardListByTrigger(trigger);
			if (list.Count == 0)
			{
				return null;
			}
			int total = 0;
			foreach (DailyReward.RandomRewardData slot in list)
			{
				total += slot.chance;
			}
			DailyReward.RandomRewardData drawn = list[0];
			int draw = UnityEngine.Random.Range(0, Math.Max(total, 1));
			foreach (DailyReward.RandomRewardData slot in list)
			{
				if (draw < slot.chance)
				{
					drawn = slot;
					break;
				}
				draw -= slot.chance;
			}
			List<Reward> rewards = new List<Reward>();
			foreach (Reward reward in drawn.rewardList)
			{
				rewards.Add(new Reward { RewardType = reward.RewardType, Value = reward.Value, ActionType = ActionType.DAILY_REWARD, Level = -1 });
			}
			RewardManager.inst.GiveRewards(rewards);
			return drawn;
		}
	}
}
