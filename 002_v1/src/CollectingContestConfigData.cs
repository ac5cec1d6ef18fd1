using System.Collections.Generic;
using v1;

/// <summary>
/// A collecting contest of a campaign: cubes collected in levels until the end date earn the
/// reward tiers in turn.
/// </summary>
public class CollectingContestConfigData : BaseEventConfigData
{
	public List<RewardSetting> RewardSettings { get; private set; }

	public CollectingContestConfigData()
	{
		RewardSettings = new List<RewardSetting>();
	}

	public override void SetupRewardSettings(string rewardJson)
	{
		RewardSettings = ParseRewardJson<RewardSetting>(rewardJson);
	}
}
