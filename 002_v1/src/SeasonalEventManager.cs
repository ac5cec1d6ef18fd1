using System;
using UnityEngine;
using v1;
using v2;

/// <summary>
/// The seasonal (special) event: the one a campaign set, else the first of the remote config's
/// special events whose dates include now; none runs otherwise. The player is in it while on its
/// map or playing one of its levels.
/// </summary>
public class SeasonalEventManager
{
	private static SeasonalEventManager instance;

	public static SeasonalEventManager GetInstance()
	{
		if (instance == null)
		{
			instance = new SeasonalEventManager();
		}
		return instance;
	}

	private SpecialEventConfigData campaignEvent;

	// An event that never runs, answered when there is none.
	private readonly SpecialEventConfigData noEvent = new SpecialEventConfigData();

	/// <summary>
	/// Set when the player finishes the last level; the map's automatic popup clears it.
	/// </summary>
	public bool HasJustBeenCompleted { get; set; }

	public static DateTime Now
	{
		get { return GoogleTime.LocalGoogleTime.HasValue ? GoogleTime.LocalGoogleTime.Value : DateTime.UtcNow; }
	}

	/// <summary>
	/// Never null: with no event, one whose dates never include now.
	/// </summary>
	public SpecialEventConfigData CurrentSeasonalEvent
	{
		get
		{
			if (campaignEvent != null)
			{
				return campaignEvent;
			}
			SwrveConfigManager config = SwrveConfigManager.GetInstance();
			if (config != null && config.LoadedData != null && config.LoadedData.SpecialEventLevelConfig != null)
			{
				SpecialEventConfigData running = config.LoadedData.SpecialEventLevelConfig.ConfigList.Find(e => e != null && e.IsRunningAt(Now));
				if (running != null)
				{
					return running;
				}
			}
			return noEvent;
		}
		set
		{
			campaignEvent = value;
		}
	}

	/// <summary>
	/// Whether the event's dates include now.
	/// </summary>
	public bool CheckCachIsSeasonEventActive
	{
		get { return CurrentSeasonalEvent.IsRunningAt(Now); }
	}

	/// <summary>
	/// Whether the event has a map scene of its own.
	/// </summary>
	public bool HasMap
	{
		get { return !string.IsNullOrEmpty(CurrentSeasonalEvent.SceneName); }
	}

	public bool IsUserInSeasonalMap
	{
		get { return HasMap && SceneManager.inst != null && SceneManager.inst.currentSceneName == CurrentSeasonalEvent.SceneName; }
	}

	/// <summary>
	/// On the event's map, or playing one of its levels (entered from its map, or by
	/// PlayFurthestLevel for a mapless event).
	/// </summary>
	public bool IsUserInSeasonalEvent
	{
		get
		{
			if (!CheckCachIsSeasonEventActive || SceneManager.inst == null)
			{
				return false;
			}
			if (IsUserInSeasonalMap)
			{
				return true;
			}
			if (HasMap && SceneManager.inst.currentSceneName == "GameScreen" && SceneManager.inst.previousSceneName == CurrentSeasonalEvent.SceneName)
			{
				return true;
			}
			return IsInLevelStartedHere();
		}
	}

	// The scene PlayFurthestLevel was called on and the game screen loaded after it: the player is
	// in the event while on one of them.
	private GameObject entryScene;
	private GameObject levelScene;

	private bool IsInLevelStartedHere()
	{
		if (ReferenceEquals(entryScene, null))
		{
			return false;
		}
		GameObject current = SceneManager.inst.currentScene;
		if (ReferenceEquals(current, entryScene) || ReferenceEquals(current, levelScene))
		{
			return true;
		}
		if (ReferenceEquals(levelScene, null) && SceneManager.inst.currentSceneName == "GameScreen")
		{
			levelScene = current;
			return true;
		}
		entryScene = null;
		levelScene = null;
		return false;
	}

	/// <summary>
	/// Every level of the event is unlocked past the last.
	/// </summary>
	public bool IsCompleted
	{
		get
		{
			int total = CurrentSeasonalEvent.TotalNumberOfLevels;
			return total > 0 && SeasonalProgressManager.GetInstance().GetLastUnlockedLevel() > total;
		}
	}

	/// <summary>
	/// Plays the furthest unlocked level of the event (its brief opens, as a tap on a map does).
	/// </summary>
	public void PlayFurthestLevel()
	{
		int level = Math.Min(SeasonalProgressManager.GetInstance().GetLastUnlockedLevel(), Math.Max(1, CurrentSeasonalEvent.TotalNumberOfLevels));
		entryScene = SceneManager.inst.currentScene;
		levelScene = null;
		UserInfoManager.UserInfo.levelId = level;
		PopupManager.inst.SpawnPopup(POPUP_TYPE.BriefPopup);
	}
}
