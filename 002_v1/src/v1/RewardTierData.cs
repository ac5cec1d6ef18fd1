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
			TextAsset text = Resources.Load(RESOURCE_NAME, typeof(TextAsset)) as TextAsset;
			if (text == null)
			{
				Debug.LogError("RewardTierData: Resources/" + RESOURCE_NAME + " is missing");
				return new RewardTier { name = tierName };
			}
			RewardTierData data = XML.DeserializeObject<RewardTierData>(text.text);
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
