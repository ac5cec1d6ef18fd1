using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The game's custom analytics events and their kinds; each event is written to the log with its
/// arguments.
/// </summary>
public class JCCustomEvents
{
	/// <summary>
	/// How a popup was shown or left; sent as the EventType of a message (BriefPopup).
	/// </summary>
	public enum DisplayType
	{
		Spawn,
		Despawn,
		Close,
	}

	/// <summary>
	/// The screen a booster was taken on.
	/// </summary>
	public enum BoosterFromScreenType
	{
		STARTGAME,
		INGAME,
		ENDGAME,
	}

	/// <summary>
	/// The permanent boosters of the shop.
	/// </summary>
	public enum PermaBoosterType
	{
		HeartFlurry,
		FreezeTime,
	}

	/// <summary>
	/// An item chosen (Select) or bought (Get).
	/// </summary>
	public enum BuyableItemEventType
	{
		Select,
		Get,
	}

	public enum PassportEventType
	{
		Buy,
	}

	/// <summary>
	/// The steps of the score-multiplier video offer of the brief popup.
	/// </summary>
	public enum ScoreMultiplierType
	{
		Select,
		Decline,
		Accepted,
		Finished,
	}

	public enum GoldStoreEventType
	{
		View,
		Exit,
	}

	private static void Log(string eventName, params object[] args)
	{
		Debug.Log("JCCustomEvents." + eventName + " " + string.Join(" ", args.Select(Text)));
	}

	private static string Text(object arg)
	{
		if (arg == null)
		{
			return "null";
		}
		System.Collections.IDictionary dictionary = arg as System.Collections.IDictionary;
		if (dictionary != null)
		{
			return "{" + string.Join(", ", dictionary.Keys.Cast<object>().Select(k => k + "=" + dictionary[k])) + "}";
		}
		return arg.ToString();
	}

	public void CommonEvent(string eventName, bool flag, string label, Dictionary<string, string> parameters)
	{
		Log("CommonEvent", eventName, flag, label, parameters);
	}

	public void CommonEvent(string eventName, bool flag, bool value)
	{
		Log("CommonEvent", eventName, flag, value);
	}

	public void GetDailyReward(string accessType, RandomRewardTrigger trigger, string rewardName)
	{
		Log("GetDailyReward", accessType, trigger, rewardName);
	}

	public void GoldStoreEvent(GoldStoreEventType type)
	{
		Log("GoldStoreEvent", type);
	}

	public void LevelEventStart(int levelId, int highScore)
	{
		Log("LevelEventStart", levelId, highScore);
	}

	public void LevelWeeklyEventStart(string levelName, int highScore)
	{
		Log("LevelWeeklyEventStart", levelName, highScore);
	}

	public void LevelPlay(int levelId, bool won, Dictionary<string, object> parameters)
	{
		Log("LevelPlay", levelId, won, parameters);
	}

	public void LevelPlay(int levelId, bool won, Dictionary<string, string> parameters)
	{
		Log("LevelPlay", levelId, won, parameters);
	}

	public void LevelPlayedWeeklyEvent(string levelName, bool won, Dictionary<string, object> parameters)
	{
		Log("LevelPlayedWeeklyEvent", levelName, won, parameters);
	}

	public void LevelPlayedWeeklyEvent(string levelName, bool won, Dictionary<string, string> parameters)
	{
		Log("LevelPlayedWeeklyEvent", levelName, won, parameters);
	}

	public void PassportEvent(PassportEventType type, int passports, string source, int price)
	{
		Log("PassportEvent", type, passports, source, price);
	}

	public void PermaBoosterEvent(PermaBoosterType booster, BuyableItemEventType type, int cost)
	{
		Log("PermaBoosterEvent", booster, type, cost);
	}

	public void ScoreMultiplierAds(ScoreMultiplierType type)
	{
		Log("ScoreMultiplierAds", type);
	}
}
