/*
 * Wraps the AppsFlyer library for app-launch tracking, purchase events and conversion-data
 * callbacks. InitAndTrackAppLaunch configures the library only in release builds and then spawns a
 * callback object carrying this component. That object's Start requests conversion data, and the
 * library's replies arrive in the two instance methods, which forward them to the static events.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AppsFlyerHelper : MonoBehaviour
{
    /// <summary>
    /// False in the editor and in debug builds, which makes InitAndTrackAppLaunch do nothing there.
    /// </summary>
    static bool isReleaseBuild = ! (Application.isEditor || Debug.isDebugBuild);
    public static event Action<string> DidReceiveConversionDataWithError;
    public static event Action<string> DidReceiveConversionData;

	void Start()
    {
        // The object name here must match the one created in InitAndTrackAppLaunch, and the two
        // method names must match the callback methods below.
        AppsFlyer.loadConversionData("AppsFlyerTrackerCallbacks", "didReceiveConversionData", "didReceiveConversionDataWithError");
    }

    // Native app init.
    public static void InitAndTrackAppLaunch(string devkey, string appId, string customerId)
    {
        if (isReleaseBuild)
        {
            AppsFlyer.setAppsFlyerKey(devkey);
            AppsFlyer.setAppID(appId);
            AppsFlyer.setCustomerUserID(customerId);
            AppsFlyer.trackAppLaunch();
            // Created after launch tracking, so its Start requests conversion data once the
            // library is configured.
            new GameObject("AppsFlyerTrackerCallbacks", typeof(AppsFlyerHelper));
        }
    }

    // set currency code to use by revenue events
    public static void SetCurrencyCode(string code)
    {
        AppsFlyer.setCurrencyCode(code);
    }

    public static void SendPurchaseEvent(string productID, string currencyCode, string price)
    {
        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues.Add(AFInAppEvents.CONTENT_ID, productID);
        eventValues.Add(AFInAppEvents.CURRENCY, currencyCode);
        eventValues.Add(AFInAppEvents.REVENUE, price);
        AppsFlyer.trackRichEvent(AFInAppEvents.PURCHASE, eventValues);
    }

    // Callback functions from AppsFlyer library. Name and method type must match description.
    public void didReceiveConversionData(string conversionData)
    {
        if (DidReceiveConversionData != null)
        {
            DidReceiveConversionData (conversionData);
        }
    }

    public void didReceiveConversionDataWithError(string error)
    {
        if (DidReceiveConversionDataWithError != null)
        {
            DidReceiveConversionDataWithError (error);
        }
    }
}
