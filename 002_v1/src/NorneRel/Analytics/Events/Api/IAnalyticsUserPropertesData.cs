using System.Collections.Generic;

namespace NorneRel.Analytics.Events.Api
{
	public interface IAnalyticsUserPropertesData
	{
		string 					GetUserDataProvider				();
		/// <summary>
		/// The provider name and the property dictionary are read through separate calls.
		/// </summary>
		Dictionary<string,object>		GetUserPropertiesData			();
	}
}
