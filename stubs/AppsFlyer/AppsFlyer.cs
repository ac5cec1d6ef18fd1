// Stand-in for the AppsFlyer SDK for Unity (AppsFlyer, AFInAppEvents), written for this project: each call is written to the log; the settings and events are kept.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class AppsFlyer
{
	public static string AppsFlyerKey { get; private set; }
	public static string AppID { get; private set; }
	public static string CustomerUserID { get; private set; }
	public static string CurrencyCode { get; private set; }
	public static int AppLaunches { get; private set; }

	// Every rich event tracked, with a copy of its values.
	public static readonly List<KeyValuePair<string, Dictionary<string, string>>> Events = new List<KeyValuePair<string, Dictionary<string, string>>>();

	public static void setAppsFlyerKey(string key)
	{
		Debug.Log("AppsFlyer.setAppsFlyerKey " + key);
		AppsFlyerKey = key;
	}

	public static void setAppID(string appID)
	{
		Debug.Log("AppsFlyer.setAppID " + appID);
		AppID = appID;
	}

	public static void setCustomerUserID(string customerUserID)
	{
		Debug.Log("AppsFlyer.setCustomerUserID " + customerUserID);
		CustomerUserID = customerUserID;
	}

	public static void trackAppLaunch()
	{
		Debug.Log("AppsFlyer.trackAppLaunch");
		AppLaunches++;
	}

	// No conversion data is ever received, so neither callback method is called.
	public static void loadConversionData(string callbackObject, string callbackMethod, string callbackFailedMethod)
	{
		Debug.Log("AppsFlyer.loadConversionData " + callbackObject + " " + callbackMethod + " " + callbackFailedMethod);
	}

	public static void setCurrencyCode(string currencyCode)
	{
		Debug.Log("AppsFlyer.setCurrencyCode " + currencyCode);
		CurrencyCode = currencyCode;
	}

	public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
	{
		Debug.Log("AppsFlyer.trackRichEvent " + eventName + (eventValues != null ? " " + string.Join(",", eventValues.Select(p => p.Key + "=" + p.Value)) : ""));
		Events.Add(new KeyValuePair<string, Dictionary<string, string>>(eventName, eventValues != null ? new Dictionary<string, string>(eventValues) : null));
	}
}

public static class AFInAppEvents
{
	public const string CONTENT_ID = "af_content_id";
	public const string CURRENCY = "af_currency";
	public const string REVENUE = "af_revenue";
	public const string PURCHASE = "af_purchase";
}
