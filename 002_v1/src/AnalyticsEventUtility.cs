using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The analytics sink of JuiceCubesAnalytic: each event is written to the log and kept, with a
/// copy of its parameters (callers change their dictionary after logging it).
/// </summary>
public static class AnalyticsEventUtility
{
	public static readonly List<KeyValuePair<string, Dictionary<string, string>>> LoggedEvents = new List<KeyValuePair<string, Dictionary<string, string>>>();

	public static void logEventWithParameters(string eventName, Dictionary<string, string> parameters)
	{
		Dictionary<string, string> copy = parameters != null ? new Dictionary<string, string>(parameters) : new Dictionary<string, string>();
		LoggedEvents.Add(new KeyValuePair<string, Dictionary<string, string>>(eventName, copy));
		Debug.Log("Analytics " + eventName + " " + string.Join(", ", copy.Select(p => p.Key + "=" + p.Value)));
	}
}
