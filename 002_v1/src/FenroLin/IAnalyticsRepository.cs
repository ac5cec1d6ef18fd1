namespace FenroLin
{
    /// <summary>
    /// Repository that stores all of the analytics events (:IAnaltyics)
    /// </summary>
    public interface IAnalyticsRepository
    {
        /// <summary>
        /// Adding a new analytic event to the repository.
        /// </summary>
        /// <param name="e"></param>
        void AddNewEvent(AnalyticEvent e);

        /// <summary>
        /// Remove analytic event from the repository.
        /// </summary>
        /// <param name="eventID">The ID of the analytic event to be removed.</param>
        void RemoveEvent(string eventID);

        /// <summary>
        /// Generates the serialized payload of all events to be sent to the backend.
        /// </summary>
        /// <returns></returns>
        string GeneratePayload();
        
        /// <summary>
        /// Loads an identified type of event from the repository cache file.
        /// </summary>
        /// <typeparam name="T">Event type to be recovered from cache file.</typeparam>
        void Load<T>() where T : AnalyticEvent;
        
        /// <summary>
        /// Caches the analytics event to the device.
        /// This must be called prior to shutdown.
        /// </summary>
        /// <param name="force">Force true will cache the events regardless of the length of time since last cached.</param>
        void Cache(bool force = false);

        /// <summary>
        /// Clears cached events.
        /// </summary>
        void ClearLastBatch();

        /// <summary>
        /// Removes older unsent events to fit within a payload limit.
        /// Call this only if you want to move on and not send the events in the repository.
        /// </summary>
        /// <returns>Returns <code>true</code> if the events has been trimmed, otherwise <code>false</code></returns>
        bool Trim();

        /// <summary>
        /// Is there any events that has not been flushed out?
        /// </summary>
        /// <returns></returns>
        bool HasPendingEvents();
    }
}
