using System.Collections.Generic;

namespace FenroLin
{
    /// <summary>
    /// The interface for Analytics events
    /// </summary>
	public interface IAnalyticEvent
	{
        /// <summary>
        /// Return the event ID
        /// </summary>
        /// <returns></returns>
		string GetID();

        /// <summary>
        /// Gets the list of key-value data attached to the event
        /// </summary>
        /// <returns></returns>
		Dictionary<string, object> GetDetails();

        /// <summary>
        /// Compare the two events to see if it is the same event.
        /// </summary>
        /// <param name="e">The other event to test against.</param>
        /// <returns><code>true</code> if it's the same event, <code>false</code> if it's not the same</returns>
		bool Compare( IAnalyticEvent e );
	}
}
