/*
 * Analytics plugin contract: set the user id, send custom events and update user data.
 */
#region Using


# endregion

namespace NorneRel.Analytics.Events.Api
{
	public interface IAnalyticsPlugin {
		void SetId(string userId);
		void SendCustomEvent( CustomEventData eventData );
		void UpdateUserData( UserData userData );
	}
}
