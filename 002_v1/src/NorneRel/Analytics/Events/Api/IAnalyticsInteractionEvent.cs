/*
 * Contract for screen, popup and item-click interaction events, with start and finish calls
 * bracketing each view.
 */
namespace NorneRel.Analytics.Events.Api
{
	public interface IAnalyticsInteractionEvent
	{
		void StartScreenViewEvent(string screenId);
		/// <summary>
		/// getstureCount defaults to -1 when the caller omits it.
		/// </summary>
		void FinishScreenViewEvent(string screenId, int getstureCount = -1);
		void SendItemClickedEvent (string itemId, string screenId);		

		void StartPopupViewEvent (string popupId, string screenId);
		void FinishPopupViewEvent (string popupId, string screenId);
	}
}
