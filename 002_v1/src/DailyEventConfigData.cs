using System.Collections.Generic;
using v1;

/// <summary>
/// A daily event of a campaign: its dates, start level and reward tiers (one per level to win).
/// </summary>
public class DailyEventConfigData : BaseEventConfigData
{
	public List<RewardSetting> RewardSettings { get; private set; }

	public DailyEventConfigData()
	{
		RewardSettings = new List<RewardSetting>();
	}

	public override void SetupRewardSettings(string rewardJson)
	{
		RewardSettings = ParseRewardJson<RewardSetting>(rewardJson);
	}
}
