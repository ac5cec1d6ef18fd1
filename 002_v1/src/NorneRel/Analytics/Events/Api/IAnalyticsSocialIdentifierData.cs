namespace NorneRel.Analytics.Events.Api
{
	/// <summary>
	/// Interface For accessing social network data
	/// </summary>
	public interface IAnalyticsSocialIdentifierData
	{
		/// <summary>
		/// The network is given both by name and by id.
		/// </summary>
		string GetSocialNetworkName( );
		string GetSocialNetworkId( );
	}
}
