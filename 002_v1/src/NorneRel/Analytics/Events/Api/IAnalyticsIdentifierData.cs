/*
 * Contract pairing an identifier's name with its value, both as strings.
 */
namespace NorneRel.Analytics.Events.Api
{
	public interface IAnalyticsIdentifierData
	{
		string 		GetIdentifierName	();
		string 		GetIdentifierValue	();
	}
}
