#region Using


# endregion

namespace NorneRel.Analytics.Events.Api
{
	/// <summary>
	/// Registration and unregistration both take the plugin instance itself, not an id.
	/// </summary>
	public interface IAnalyticsPluginEventHandler
	{
		/// <summary>
		/// Registers the plugin.
		/// </summary>
		/// <param name='analyticsPlugin'>
		/// Analytics plugin.
		/// </param>
		void RegisterPlugin (IAnalyticsPlugin analyticsPlugin );

		/// <summary>
		/// Unregisters the plugin.
		/// </summary>
		/// <param name='analyticsPlugin'>
		/// Analytics plugin.
		/// </param>
		void UnregisterPlugin (IAnalyticsPlugin analyticsPlugin );
	}
}
