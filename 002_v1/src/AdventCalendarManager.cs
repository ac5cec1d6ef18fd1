using System;
using System.Collections.Generic;
using UnityEngine;
using v1;

/// <summary>
/// The advent calendar: runs while the remote config has a running special event named
/// "AdventCalendar" (none otherwise). Each day of it gives the reward pack of that day
/// ("Pack" + day, from its start date) once.
/// </summary>
public class AdventCalendarManager
{
	public const string EVENT_NAME = "AdventCalendar";

	private const string LAST_CLAIM_KEY = "AdventCalendarLastClaim";

	private static AdventCalendarManager instance;

	public static AdventCalendarManager GetInstance()
	{
		if (instance == null)
		{
			instance = new AdventCalendarManager();
		}
		return instance;
	}

	private SpecialEventConfigData RunningCalendar
	{
		get
		{
			SwrveConfigManager config = SwrveConfigManager.GetInstance();
			if (config == null || config.LoadedData == null || config.LoadedData.SpecialEventLevelConfig == null)
			{
				return null;
			}
			return config.LoadedData.SpecialEventLevelConfig.ConfigList.Find(e => e != null && e.EventName == EVENT_NAME && e.IsRunningAt(SeasonalEventManager.Now));
		}
	}

	private static string Today
	{
		get { return SeasonalEventManager.Now.ToString("yyyyMMdd"); }
	}

	public bool CheckIsRewardAvailable()
	{
		return RunningCalendar != null && PlayerPrefs.GetString(LAST_CLAIM_KEY) != Today;
	}

	/// <summary>
	/// Gives today's reward and calls back with it; null when there is none to claim.
	/// </summary>
	public void GetCooldownReward(Action<List<Reward>> callback)
	{
		SpecialEventConfigData calendar = RunningCalendar;
		if (calendar == null || !CheckIsRewardAvailable())
		{
			callback(null);
			return;
		}
		int day = (int)(SeasonalEventManager.Now.Date - calendar.StartDate.Date).TotalDays + 1;
		List<Reward> rewards = new RewardPackData { RewardType = "Pack" + day }.GetRewardData();
		PlayerPrefs.SetString(LAST_CLAIM_KEY, Today);
		RewardManager.inst.GiveRewards(rewards);
		callback(rewards);
	}
}
