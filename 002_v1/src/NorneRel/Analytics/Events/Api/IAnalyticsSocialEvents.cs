/*
 * Contract for social analytics events: the network identity is supplied through SetSocialInfo,
 * and login, logout, share, invite, message and rate-app events are sent, each tagged with a
 * screen id.
 */
#region Using


# endregion

namespace NorneRel.Analytics.Events.Api
{
	/// <summary>
	/// IAnalyticsSocialEvents Interface
	/// </summary>
	public interface IAnalyticsSocialEvents
	{		
		void SetSocialInfo( IAnalyticsSocialIdentifierData socialNetworkInfo );
		void SendSocialLoginEvent ( string screenId );	
		void SendSocialLogoutEvent ( string screenId );
		void SendSocialShareEvent( string screenId, string storyId );
		void SendSocialInviteSentEvent( string screenId, int friendInviteSentCount, string levelId = null );
		/// <summary>
		/// Message events carry an id and type; the sent variant also takes a count and a level id
		/// that defaults to null.
		/// </summary>
		void SendSocialMessageSentEvent( string screenId, string messageId, int messageSentCount, string messageType, string levelId = null );		
		void SendSocialMessageAcceptedEvent( string screenId, string messageId, string messageType );
		void SendSocialMessageDeclinedEvent( string screenId, string messageId, string messageType );
		void SendSocialRateAppPresentedEvent( string screenId, string levelId );
		void SendSocialRateAppAcceptedEvent( string screenId );
		void SendSocialRateAppDeclinedEvent( string screenId );
	}
}
