/*
 * Contract for tutorial start, completion and skip events, identified by tutorial id.
 */
#region Using


# endregion

namespace NorneRel.Analytics.Events.Api
{
	/// <summary>
	/// IAnalytics Tutorial Event Interface
	/// </summary>
	public interface IAnalyticsTutorialEvent
	{
		void StartTutorialEvent( string tutorialId );
		/// <summary>
		/// gestureCount defaults to -1 when the caller omits it.
		/// </summary>
		void CompleteTutorialEvent( string tutorialId, int gestureCount = -1 );
		void SkipTutorialEvent( string tutorialId, int gestureCount = -1 );
	}
}
