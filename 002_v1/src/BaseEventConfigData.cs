using System;
using System.Collections.Generic;
using System.Globalization;
using JsonFx.Json;

/// <summary>
/// What every event of the remote config or a campaign has: its id and name, the dates it runs
/// between, the level after which a player may join, the cooldown between two tries, and the
/// rewards it grants (pack name -> times).
/// </summary>
public class BaseEventConfigData
{
	public int EventID { get; set; }
	public string EventName { get; set; }
	public DateTime StartDate { get; set; }
	public DateTime EndDate { get; set; }
	public int StartEventAfterLevelID { get; set; }
	public float CooldownDurationInHour { get; set; }
	public Dictionary<string, int> Rewards { get; private set; }

	public BaseEventConfigData()
	{
		Rewards = new Dictionary<string, int>();
	}

	/// <summary>
	/// Dates come as "dd-MM-yyyy"; one that fails to parse leaves DateTime.MinValue, so the
	/// event does not run.
	/// </summary>
	public void SetupStartDate(string startDate)
	{
		StartDate = ParseDate(startDate);
	}

	public void SetupEndDate(string endDate)
	{
		EndDate = ParseDate(endDate);
	}

	public void SetReward(string rewardName, int amount)
	{
		Rewards[rewardName] = amount;
	}

	/// <summary>
	/// True while the time is inside the event's dates.
	/// </summary>
	public bool IsRunningAt(DateTime time)
	{
		return StartDate <= time && time < EndDate;
	}

	public virtual void SetupRewardSettings(string rewardJson)
	{
	}

	/// <summary>
	/// The reward settings are a JSON array, e.g. [{"tierName":"Tier1","chances":[50,30,20]}].
	/// </summary>
	protected List<T> ParseRewardJson<T>(string rewardJson)
	{
		T[] list = JsonReader.Deserialize<T[]>(rewardJson);
		return list != null ? new List<T>(list) : new List<T>();
	}

	private static DateTime ParseDate(string date)
	{
		DateTime result;
		DateTime.TryParseExact(date, "dd-MM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out result);
		return result;
	}
}
