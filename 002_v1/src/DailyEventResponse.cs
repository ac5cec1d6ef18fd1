/*
 * Turns campaign parameters into a daily event configuration with start and end dates and installs
 * it as the active event on the daily event manager singleton.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DailyEventResponse : GameParametersResponse
{
	public DailyEventResponse(Dictionary<string, object> dictionary) : base(dictionary)
	{
		DailyEventConfigData dailyEventConfigData = new DailyEventConfigData();
		dailyEventConfigData.StartEventAfterLevelID = Convert.ToInt32(parameters["startSpecialEventAfterLevel"]);
		dailyEventConfigData.EventName = parameters["eventName"].ToString();
		dailyEventConfigData.SetupStartDate(parameters["specialEventStartDate"].ToString());
		dailyEventConfigData.SetupEndDate(parameters["specialEventEndDate"].ToString());
		// Only reward settings are optional. Every other key read here must be present, or the
		// indexer throws and no event is set.
		if (parameters.ContainsKey("rewardSettings"))
		{
			dailyEventConfigData.SetupRewardSettings(parameters["rewardSettings"].ToString());
		}
		DailyEventManager.GetInstance().CurrentActiveEvent = dailyEventConfigData;
	}
}
