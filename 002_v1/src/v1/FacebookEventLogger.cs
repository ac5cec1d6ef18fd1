/*
 * Each method forwards one analytics event to the social helper reached through
 * ServerUserManager.inst, so every call except Init needs that manager and its SocialHelper to
 * exist; Init only writes to the log.
 */
using System.Collections.Generic;
using UnityEngine;

namespace v1
{
	/// <summary>
	/// Sends the game's Facebook app events through the social helper (FB.LogAppEvent /
	/// FB.LogPurchase), under Facebook's standard event names.
	/// </summary>
	public class FacebookEventLogger : IFacebookEventLogger
	{
		public void Init()
		{
			Debug.Log("FacebookEventLogger.Init");
		}

		public void ActiveApp()
		{
			ServerUserManager.inst.SocialHelper.LogEvent("fb_mobile_activate_app");
		}

		public void LogPurchase(float usdCost)
		{
			// The amount is always tagged as US dollars, whatever currency the player paid in, so
			// callers pass it already converted.
			ServerUserManager.inst.SocialHelper.LogPurchaseEvent(usdCost, "USD");
		}

		public void SpendCredit(string ContentType, string ContentId, float spentValue)
		{
			ServerUserManager.inst.SocialHelper.LogEvent("fb_mobile_spent_credits", new Dictionary<string, object>
			{
				{ "fb_content_type", ContentType },
				{ "fb_content_id", ContentId },
			}, spentValue);
		}

		public void AchievedLevel(string levelName)
		{
			ServerUserManager.inst.SocialHelper.LogEvent("fb_mobile_level_achieved", new Dictionary<string, object>
			{
				{ "fb_level", levelName },
			});
		}
	}
}
