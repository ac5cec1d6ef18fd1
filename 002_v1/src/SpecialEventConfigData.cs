using System.Collections.Generic;
using UnityEngine;
using v1;

/// <summary>
/// A seasonal (special) event: its map scene (none for a mapless event), its levels with their
/// rewards, and the reward tiers of a campaign.
/// </summary>
public class SpecialEventConfigData : BaseEventConfigData
{
	public string IconName { get; set; }
	public string SceneName { get; set; }
	public List<SpecialEventLevelAndRewardData> LevelAndRewardData { get; set; }
	public List<RewardSetting> RewardSettings { get; private set; }

	private int totalNumberOfLevels;

	public SpecialEventConfigData()
	{
		LevelAndRewardData = new List<SpecialEventLevelAndRewardData>();
		RewardSettings = new List<RewardSetting>();
	}

	/// <summary>
	/// The number of levels a campaign gives, else one per level slot of the config.
	/// </summary>
	public int TotalNumberOfLevels
	{
		get { return totalNumberOfLevels > 0 ? totalNumberOfLevels : LevelAndRewardData.Count; }
		set { totalNumberOfLevels = value; }
	}

	/// <summary>
	/// The background of the event's game screen.
	/// </summary>
	public Transform BackgroundPrefab
	{
		get { return Resources.Load("GameScreenBg/BackgroundSeasonal", typeof(Transform)) as Transform; }
	}

	public override void SetupRewardSettings(string rewardJson)
	{
		RewardSettings = ParseRewardJson<RewardSetting>(rewardJson);
	}

	/// <summary>
	/// The reward pack of the first slot of a level, null when it has none. The level is found by
	/// its slot number (Level_N_ID, N = levelId) when bySlot, else by its LevelID text.
	/// </summary>
	public RewardPack GetFirstRewardPackageDataFromLevelID(int levelId, bool bySlot)
	{
		SpecialEventLevelAndRewardData slot = null;
		if (bySlot)
		{
			if (levelId >= 1 && levelId <= LevelAndRewardData.Count)
			{
				slot = LevelAndRewardData[levelId - 1];
			}
		}
		else
		{
			slot = LevelAndRewardData.Find(d => d.LevelID == levelId.ToString());
		}
		if (slot == null || string.IsNullOrEmpty(slot.RewardType))
		{
			return null;
		}
		RewardPack pack = new RewardPack { name = slot.RewardType };
		for (int i = 0; i < slot.Amount; i++)
		{
			pack.rewards.AddRange(new RewardPackData { RewardType = slot.RewardType }.GetRewardData());
		}
		return pack;
	}
}
