using System.Collections.Generic;
using System.Linq;

namespace FenroLin
{
	/// <summary>
	/// An analytics event kept by an IAnalyticsRepository: an id and its details. Two events are
	/// the same when their ids and details are equal.
	/// </summary>
	public class AnalyticEvent : IAnalyticEvent
	{
		public string ID;
		public Dictionary<string, object> Details = new Dictionary<string, object>();

		public string GetID()
		{
			return ID;
		}

		public Dictionary<string, object> GetDetails()
		{
			return Details;
		}

		public bool Compare(IAnalyticEvent e)
		{
			if (e == null || e.GetID() != ID)
			{
				return false;
			}
			Dictionary<string, object> other = e.GetDetails() ?? new Dictionary<string, object>();
			return other.Count == Details.Count && Details.All(p => other.ContainsKey(p.Key) && Equals(other[p.Key], p.Value));
		}
	}
}
