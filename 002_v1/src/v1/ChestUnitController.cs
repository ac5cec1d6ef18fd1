using System;
using System.Collections.Generic;

namespace v1
{
	/// <summary>
	/// One treasure chest of the map: the rewards it gives when its level is passed before
	/// EndTime, once.
	/// </summary>
	public class ChestUnitController
	{
		public int LevelIndex;

		public DateTime EndTime;

		public List<Reward> Rewards = new List<Reward>();

		public bool IsRedeemed { get; private set; }

		public TimeSpan GetRemainingTime()
		{
			return EndTime - DateTime.Now;
		}

		public bool IsOpen
		{
			get { return !IsRedeemed && GetRemainingTime().TotalSeconds > 0.0; }
		}

		public void RedeemReward()
		{
			if (!IsOpen)
			{
				return;
			}
			IsRedeemed = true;
			RewardManager.inst.GiveRewards(Rewards);
			UserInfoManager.Save();
		}
	}
}
