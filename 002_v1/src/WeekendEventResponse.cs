/*
 * Builds the weekend event configuration with a fixed event name, installs it on the weekend event
 * manager singleton and applies its theme through the theme manager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using v1;
using v2;

public class WeekendEventResponse : GameParametersResponse
{
	public WeekendEventResponse(Dictionary<string, object> dictionary) : base(dictionary)
	{
		WeekendEventConfigData weekendEventConfigData = new WeekendEventConfigData();
		weekendEventConfigData.EventName = "WeekendLevel";
		weekendEventConfigData.StartEventAfterLevelID = Convert.ToInt32(parameters["startSpecialEventAfterLevel"]);
		weekendEventConfigData.CooldownDuration = Convert.ToInt32(parameters["cooldownDuration"]);
		weekendEventConfigData.Theme = parameters["eventTheme"].ToString();
		weekendEventConfigData.SetupEndDate(parameters["specialEventEndDate"].ToString());
		// The ignore-level list is the only optional key. Reward settings, cooldown, theme, start
		// level and end date must all be present.
		if (parameters.ContainsKey("ignoreLevelList"))
		{
			weekendEventConfigData.SetupIgnoreLevelList(parameters["ignoreLevelList"].ToString());
		}
		weekendEventConfigData.SetupRewardSettings(parameters["rewardSettings"].ToString());
		WeekendEventManager.GetInstance().CurrentWeekendEvent = weekendEventConfigData;
		// Runs after the event is installed and uses the theme already stored in the
		// configuration.
		WeekendEventThemeManager.inst.SetTheme(weekendEventConfigData.Theme);
	}
}
