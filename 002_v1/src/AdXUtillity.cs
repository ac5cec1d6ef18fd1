using UnityEngine;

/// <summary>
/// The AdX attribution events; each is written to the log.
/// </summary>
public static class AdXUtillity
{
	public static void logEvent(string eventName)
	{
		Debug.Log("AdX " + eventName);
	}

	public static void logEventBuyInApp(string eventName, string price, string currency)
	{
		Debug.Log("AdX " + eventName + " " + price + " " + currency);
	}
}
