using v1;

/// <summary>
/// Data class storing the information about the rewardings of Weekend event.
/// Also provides the function which randomly picks one reward pack.
/// </summary>
public class WeekendEventRewardData : RewardTierData {
	private RewardTier tier;

	/// <summary>
	/// Initializes a new instance of the <see cref="WeekendEventRewardData"/> class.
	/// </summary>
	/// <param name="setting">Setting.</param>
	public WeekendEventRewardData(RewardSetting setting) : base() {
		// Chances from the setting override the tier defaults only when present; otherwise the
		// tier's own chances apply.
		tier = GetTierByName(setting.tierName);
		if (setting.chances != null) {
			tier.OverrideChances(setting.chances);
		}
	}

	/// <summary>
	/// Gets the reward.
	/// </summary>
	/// <returns>The reward.</returns>
	public RewardPack GetReward() {
		// Every reward in the drawn pack is tagged as a weekend challenge reward with level -1, so
		// it is tied to no level.
		var pack = tier.GetRandomRewardPack();
		foreach (Reward reward in pack.rewards) {
			reward.ActionType = ActionType.WEEKEND_CHALLENGE;
			reward.Level = -1;
		}
		return pack;
	}
} 
