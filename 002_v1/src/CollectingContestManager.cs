using System;
using System.Collections.Generic;
using UnityEngine;
using v1;

/// <summary>
/// The collecting contest a campaign set (none otherwise): while it runs, the cubes a player past
/// its start level destroys are counted; every COLLECT_STEP cubes earn the next reward setting's
/// reward, given at once. GetCurrentReward answers the rewards the last level earned.
/// </summary>
public class CollectingContestManager
{
	public const int COLLECT_STEP = 100;

	private const string COLLECTED_KEY = "CollectingContestCollected_";

	private static CollectingContestManager instance;

	public static CollectingContestManager GetInstance()
	{
		if (instance == null)
		{
			instance = new CollectingContestManager();
		}
		return instance;
	}

	public CollectingContestConfigData CurrentCollectingContestEvent { get; set; }

	private readonly List<Reward> currentReward = new List<Reward>();

	private int lastLevelFrame = -1;

	public bool IsAvailable()
	{
		return CurrentCollectingContestEvent != null
			&& SeasonalEventManager.Now < CurrentCollectingContestEvent.EndDate
			&& UserInfoManager.UserInfo.GetLastUnlockedLevel(true, true) > CurrentCollectingContestEvent.StartEventAfterLevelID;
	}

	/// <summary>
	/// All cubes counted in the contest.
	/// </summary>
	public int Collected
	{
		get { return CurrentCollectingContestEvent != null ? PlayerPrefs.GetInt(COLLECTED_KEY + CurrentCollectingContestEvent.EventName) : 0; }
	}

	/// <summary>
	/// Counts the cubes of one type destroyed in a level; the counts of one level come in the same
	/// frame.
	/// </summary>
	public void AddCollected(int levelId, string levelName, CubeType cubeType, int count)
	{
		if (Time.frameCount != lastLevelFrame)
		{
			lastLevelFrame = Time.frameCount;
			currentReward.Clear();
		}
		int before = Collected;
		int after = before + count;
		PlayerPrefs.SetInt(COLLECTED_KEY + CurrentCollectingContestEvent.EventName, after);
		List<RewardSetting> settings = CurrentCollectingContestEvent.RewardSettings;
		for (int step = before / COLLECT_STEP; step < after / COLLECT_STEP && step < settings.Count; step++)
		{
			RewardTier tier = new RewardTierData().GetTierByName(settings[step].tierName);
			if (settings[step].chances != null)
			{
				tier.OverrideChances(settings[step].chances);
			}
			List<Reward> rewards = tier.GetRandomRewardPack().rewards;
			RewardManager.inst.GiveRewards(rewards);
			currentReward.AddRange(rewards);
		}
	}

	public List<Reward> GetCurrentReward()
	{
		return currentReward;
	}
}
