using System.Collections.Generic;
using System.Xml.Serialization;

namespace v1
{
	/// <summary>
	/// The daily reward wheel, shipped as Resources/DailyReward.xml: the slots drawn for each
	/// way of spinning (free once a cooldown, for gold, for a video ad) and the cooldown.
	/// </summary>
	public class DailyReward
	{
		public const string RESOURCE_NAME = "DailyReward";

		/// <summary>
		/// One slot of the wheel: its name (the literal "Jackpot" is drawn as the jackpot), its
		/// chance (a weight) and its rewards.
		/// </summary>
		public class RandomRewardData
		{
			[XmlAttribute]
			public string name;

			[XmlAttribute]
			public int chance;

			public List<Reward> rewardList = new List<Reward>();
		}

		/// <summary>
		/// Seconds between two free spins.
		/// </summary>
		public int cooldownSeconds;

		public List<RandomRewardData> free = new List<RandomRewardData>();

		public List<RandomRewardData> gold = new List<RandomRewardData>();

		public List<RandomRewardData> ads = new List<RandomRewardData>();
	}
}
