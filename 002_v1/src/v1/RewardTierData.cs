using System.Collections.Generic;
using UnityEngine;

namespace v1
{
	/// <summary>
	/// The reward tiers, shipped as Resources/RewardTierData.xml; events draw their rewards from
	/// the tier their settings name.
	/// </summary>
	public class RewardTierData
	{
		public const string RESOURCE_NAME = "RewardTierData";

		public List<RewardTier> tiers = new List<RewardTier>();

		public RewardTierData()
		{
		}

		/// <summary>
		/// A tier of the shipped data, read anew so that overriding its chances changes no other.
		/// </summary>
		public RewardTier GetTierByName(string tierName)
		{
			RewardTierData data = XML.LoadResource<RewardTierData>(RESOURCE_NAME, "RewardTierData");
			if (data == null)
			{
				return new RewardTier { name = tierName };
			}
			RewardTier tier = data.tiers.Find(t => t.name == tierName);
			if (tier == null)
			{
				Debug.LogError("RewardTierData: no tier " + tierName);
				return new RewardTier { name = tierName };
			}
			return tier;
		}
	}
}
