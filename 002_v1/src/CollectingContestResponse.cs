/*
 * Turns campaign parameters into a collecting contest configuration and installs it as the current
 * event on the contest manager singleton.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CollectingContestResponse : GameParametersResponse
{
	public CollectingContestResponse(Dictionary<string, object> dictionary) : base(dictionary)
	{
		CollectingContestConfigData collectingContestConfigData = new CollectingContestConfigData();
		collectingContestConfigData.StartEventAfterLevelID = Convert.ToInt32(parameters["startSpecialEventAfterLevel"]);
		collectingContestConfigData.EventName = parameters["eventName"].ToString();
		collectingContestConfigData.SetupEndDate(parameters["specialEventEndDate"].ToString());
		// Reward settings are optional. The start level, name and end date are read through the
		// indexer, so if any of them is missing it throws before the event is installed.
		if (parameters.ContainsKey("rewardSettings"))
		{
			collectingContestConfigData.SetupRewardSettings(parameters["rewardSettings"].ToString());
		}
		CollectingContestManager.GetInstance().CurrentCollectingContestEvent = collectingContestConfigData;
	}
}
