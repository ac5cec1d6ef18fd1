using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

namespace v1
{
	/// <summary>
	/// The graph answer given without a Facebook session: an error, an empty raw result and an
	/// empty dictionary, so callers see a failure.
	/// </summary>
	public class OfflineGraphResult : IGraphResult
	{
		public string Error
		{
			get { return "No Facebook session"; }
		}

		public IDictionary<string, object> ResultDictionary { get; } = new Dictionary<string, object>();

		public string RawResult
		{
			get { return string.Empty; }
		}

		public bool Cancelled
		{
			get { return false; }
		}

		public IList<object> ResultList { get; } = new List<object>();

		public Texture2D Texture
		{
			get { return null; }
		}
	}
}
