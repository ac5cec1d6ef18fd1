/*
 * Contract for special-offer events, split into virtual-item offers and IAP offers, each
 * presented, accepted or declined.
 */
#region Using


# endregion

namespace NorneRel.Analytics.Events.Api
{
	public interface IAnalyticsVirtualEconomyEvents
	{
		void SendVirtualItemSpecialOfferPresentedEvent( string offerId, string screenId, string levelId = null );
		void SendVirtualItemSpecialOfferAcceptedEvent( string offerId , string screenId, string levelId = null );
		void SendVirtualItemSpecialOfferDeclinedEvent( string offerId, string screenId, string levelId = null );
		void SendIapSpecialOfferPresentedEvent( string offerId, string screenId, string levelId = null );
		/// <summary>
		/// IAP accept and decline take the remaining seconds instead of a screen id, with -1 as the
		/// default.
		/// </summary>
		void SendIapSpecialOfferAcceptedEvent( string offerId, int timeRemainingInSeconds = -1 );
		void SendIapSpecialOfferDeclinedEvent( string offerId, int timeRemainingInSeconds = -1 );
	}
}
