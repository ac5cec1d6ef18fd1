using System.Collections.Generic;
using System.Linq;
using v1;

/// <summary>
/// Data class of WeekendEventConfig.
/// Used to parse the configuration file from server.
/// </summary>
public class WeekendEventConfigData : BaseEventConfigData {

	// The campaign's name for CooldownDurationInHour (hours too).
	public float CooldownDuration { get { return CooldownDurationInHour; } set { CooldownDurationInHour = value; } }
	public string Theme { get; set; }
	public List<RewardSetting> AvaliableRewardList { get; private set; }
	public HashSet<string> IgnoreLevelList { get; private set; }

	public WeekendEventConfigData() : base() {
		IgnoreLevelList = new HashSet<string>();
	}

	/// <summary>
	/// Sets the IgnoreLevelList property.
	/// </summary>
	/// <param name="rawData">Raw data string.</param>
	public void SetupIgnoreLevelList(string rawData) {
		// An empty or null string, or "none" in any letter case, keeps the existing empty set
		// instead of replacing it.
		if (string.IsNullOrEmpty(rawData)) {
			return;
		}
		if (rawData.ToLowerInvariant() == "none") {
			return;
		}

		// Entries are not trimmed, so "a, b" stores " b" with its leading space; duplicates
		// collapse into one entry.
		IgnoreLevelList = new HashSet<string>(rawData.Split(',').ToList());
	}

	public override void SetupRewardSettings(string rewardJson) {
		var configList = ParseRewardJson<RewardSetting>(rewardJson);
		AvaliableRewardList = configList;
	}
} 
