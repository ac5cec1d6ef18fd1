/*
 * Contract for marketing ad start and completion events, keyed by network id, and push-acceptance
 * events.
 */
namespace NorneRel.Analytics.Events.Api
{
	public interface IAnalyticsMarketingEvents
	{
		void StartMarketingAdEvent(string networkId, string adType, string publisherId = null);
		void CompleteMarketingAdEvent(string networkId);
		void SendMarketingPushNotificationAcceptedEvent (string pushId, string pushText = null);
	}
}
