/*
 * Contract for reporting an in-app purchase through a PurchaseEventData object.
 */
namespace NorneRel.Analytics.Events.Api
{
	public interface IAnalyticsPaymentEvent
	{
		void IapEvent (PurchaseEventData purchaseEventData);
	}
}
