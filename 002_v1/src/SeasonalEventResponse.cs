/*
 * Builds a seasonal event configuration and installs it as the current event on the seasonal event
 * manager singleton. Name, start level and end date are required. Scene name, level count and
 * reward settings are set only when present.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SeasonalEventResponse : GameParametersResponse
{
	public SeasonalEventResponse(Dictionary<string, object> dictionary) : base(dictionary)
	{
		SpecialEventConfigData specialEventConfigData = new SpecialEventConfigData();
		specialEventConfigData.EventName = parameters["eventName"].ToString();
		specialEventConfigData.StartEventAfterLevelID = Convert.ToInt32(parameters["startSpecialEventAfterLevel"]);
		specialEventConfigData.SetupEndDate(parameters["specialEventEndDate"].ToString());
		// An absent optional key leaves that property as the new configuration object holds it.
		if (parameters.ContainsKey("sceneName"))
		{
			specialEventConfigData.SceneName = parameters["sceneName"].ToString();
		}
		if (parameters.ContainsKey("numberOfLevels"))
		{
			specialEventConfigData.TotalNumberOfLevels = Convert.ToInt32(parameters["numberOfLevels"]);
		}
		if (parameters.ContainsKey("rewardSettings"))
		{
			specialEventConfigData.SetupRewardSettings(parameters["rewardSettings"].ToString());
		}
		SeasonalEventManager.GetInstance().CurrentSeasonalEvent = specialEventConfigData;
	}
}
