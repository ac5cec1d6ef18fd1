using System;
using System.Collections.Generic;
using UnityEngine;
using v1;

/// <summary>
/// The weekend challenge: the event a campaign set, else the remote config's. While it runs, a
/// player past its start level and out of cooldown may start it (StartEvent): levels picked from
/// those already unlocked (less the ignored ones) are played in a row; winning LEVELS_TO_WIN of
/// them completes it and gives a reward drawn from its reward settings and the packs it lists.
/// Leaving it (ExitEvent) or completing it starts the cooldown (CooldownDurationInHour).
/// </summary>
public class WeekendEventManager
{
	public const int LEVELS_TO_WIN = 3;

	private const string COOLDOWN_KEY = "WeekendEventCooldownEnd";

	private static WeekendEventManager instance;

	public static WeekendEventManager GetInstance()
	{
		if (instance == null)
		{
			instance = new WeekendEventManager();
		}
		return instance;
	}

	private WeekendEventConfigData campaignEvent;

	public WeekendEventConfigData CurrentWeekendEvent
	{
		get
		{
			if (campaignEvent != null)
			{
				return campaignEvent;
			}
			SwrveConfigManager config = SwrveConfigManager.GetInstance();
			return config != null && config.LoadedData != null ? config.LoadedData.WeekendEventData : null;
		}
		set
		{
			campaignEvent = value;
		}
	}

	public bool IsUserInEvent { get; private set; }

	/// <summary>
	/// Set when the event has just been completed; the map's automatic popup clears it.
	/// </summary>
	public bool IsJustComplete { get; set; }

	/// <summary>
	/// Levels won in a row in the current try.
	/// </summary>
	public int LevelsWon { get; private set; }

	/// <summary>
	/// The event runs now, the player is past its start level and the cooldown has passed.
	/// </summary>
	public bool IsAvailable()
	{
		WeekendEventConfigData data = CurrentWeekendEvent;
		if (data == null || !data.IsRunningAt(SeasonalEventManager.Now))
		{
			return false;
		}
		if (UserInfoManager.UserInfo.GetLastUnlockedLevel(true, true) <= data.StartEventAfterLevelID)
		{
			return false;
		}
		long cooldownEnd;
		return !long.TryParse(PlayerPrefs.GetString(COOLDOWN_KEY), out cooldownEnd) || DateTime.UtcNow.Ticks >= cooldownEnd;
	}

	public WeekendGatePopup ShowWeekendPopup()
	{
		return PopupManager.inst.SpawnPopup(POPUP_TYPE.WeekendGatePopup) as WeekendGatePopup;
	}

	/// <summary>
	/// Starts a try from its first level: the level is chosen and its brief opens.
	/// </summary>
	public void StartEvent()
	{
		IsUserInEvent = true;
		LevelsWon = 0;
		PlayNextLevel();
	}

	public void LevelSuccess()
	{
		LevelsWon++;
		if (LevelsWon < LEVELS_TO_WIN)
		{
			return;
		}
		// Completed: one reward drawn from each reward setting, and each listed pack its times.
		WeekendEventConfigData data = CurrentWeekendEvent;
		if (data != null && data.AvaliableRewardList != null)
		{
			foreach (RewardSetting setting in data.AvaliableRewardList)
			{
				RewardManager.inst.GiveRewards(new WeekendEventRewardData(setting).GetReward().rewards);
			}
		}
		if (data != null)
		{
			foreach (KeyValuePair<string, int> pack in data.Rewards)
			{
				for (int i = 0; i < pack.Value; i++)
				{
					RewardManager.inst.GiveRewards(new RewardPackData { RewardType = pack.Key }.GetRewardData());
				}
			}
		}
		IsJustComplete = true;
		ExitEvent();
	}

	public void ExitEvent()
	{
		IsUserInEvent = false;
		WeekendEventConfigData data = CurrentWeekendEvent;
		float hours = data != null ? data.CooldownDurationInHour : 0f;
		PlayerPrefs.SetString(COOLDOWN_KEY, DateTime.UtcNow.AddHours(hours).Ticks.ToString());
	}

	private void PlayNextLevel()
	{
		List<int> levels = new List<int>();
		HashSet<string> ignored = CurrentWeekendEvent != null ? CurrentWeekendEvent.IgnoreLevelList : new HashSet<string>();
		int last = UserInfoManager.UserInfo.GetLastUnlockedLevel(true, true);
		for (int id = 1; id < last; id++)
		{
			if (!ignored.Contains(id.ToString()))
			{
				levels.Add(id);
			}
		}
		if (levels.Count == 0)
		{
			levels.Add(Math.Max(1, last));
		}
		UserInfoManager.UserInfo.levelId = levels[UnityEngine.Random.Range(0, levels.Count)];
		Main.inst.currentLevelData = LevelDataManager.GetLevelData(UserInfoManager.UserInfo.levelId);
		PopupManager.inst.SpawnPopup(POPUP_TYPE.BriefPopup);
	}
}
