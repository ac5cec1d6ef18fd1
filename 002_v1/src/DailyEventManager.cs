using System;
using UnityEngine;
using v1;

/// <summary>
/// The daily event a campaign set (none otherwise): while it runs, a player past its start level
/// plays its levels; winning one level per reward setting (at least one) completes it for the day.
/// LevelWin / LevelLost tell the map's popup how the last level ended.
/// </summary>
public class DailyEventManager
{
	private const string WINS_KEY = "DailyEventWins_";

	private static DailyEventManager instance;

	public static DailyEventManager GetInstance()
	{
		if (instance == null)
		{
			instance = new DailyEventManager();
		}
		return instance;
	}

	public DailyEventConfigData CurrentActiveEvent { get; set; }

	public bool IsActive
	{
		get { return CurrentActiveEvent != null && CurrentActiveEvent.IsRunningAt(SeasonalEventManager.Now); }
	}

	public int StartAfterLevel
	{
		get { return CurrentActiveEvent != null ? CurrentActiveEvent.StartEventAfterLevelID : 0; }
	}

	public bool IsPlayingLevel { get; private set; }

	public bool LevelWin { get; set; }

	public bool LevelLost { get; set; }

	private string WinsKey
	{
		get { return WINS_KEY + CurrentActiveEvent.EventName + "_" + SeasonalEventManager.Now.ToString("yyyyMMdd"); }
	}

	/// <summary>
	/// Levels won today.
	/// </summary>
	public int LevelsWon
	{
		get { return CurrentActiveEvent != null ? PlayerPrefs.GetInt(WinsKey) : 0; }
	}

	public bool IsComplete
	{
		get { return CurrentActiveEvent != null && LevelsWon >= Math.Max(1, CurrentActiveEvent.RewardSettings.Count); }
	}

	public void FinishCurrentLevel(bool win)
	{
		IsPlayingLevel = false;
		LevelWin = win;
		LevelLost = !win;
		if (win && CurrentActiveEvent != null)
		{
			PlayerPrefs.SetInt(WinsKey, LevelsWon + 1);
		}
	}
}
