using System.Collections.Generic;
using System.Xml.Serialization;

namespace v1
{
	/// <summary>
	/// A named set of reward packs (RewardPackData names), each drawn with its chance (weights,
	/// not percents).
	/// </summary>
	public class RewardTier
	{
		[XmlAttribute]
		public string name;

		public List<string> packs = new List<string>();

		public List<int> chances = new List<int>();

		/// <summary>
		/// New chances for the packs, in their order; packs without one keep theirs.
		/// </summary>
		public void OverrideChances(List<int> newChances)
		{
			for (int i = 0; i < newChances.Count && i < chances.Count; i++)
			{
				chances[i] = newChances[i];
			}
		}

		/// <summary>
		/// One pack drawn by the chances, with its rewards (RewardPackData).
		/// </summary>
		public RewardPack GetRandomRewardPack()
		{
			int total = 0;
			for (int i = 0; i < packs.Count && i < chances.Count; i++)
			{
				total += chances[i];
			}
			if (total <= 0)
			{
				return new RewardPack();
			}
			int draw = UnityEngine.Random.Range(0, total);
			string packName = packs[0];
			for (int i = 0; i < packs.Count && i < chances.Count; i++)
			{
				if (draw < chances[i])
				{
					packName = packs[i];
					break;
				}
				draw -= chances[i];
			}
			RewardPackData packData = new RewardPackData { RewardType = packName };
			return new RewardPack { name = packName, rewards = packData.GetRewardData() };
		}
	}
}
