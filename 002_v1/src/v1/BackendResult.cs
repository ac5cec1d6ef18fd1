using System.Collections.Generic;
using System.Net;

namespace v1
{
	/// <summary>
	/// The answer to one backend request: the status, the body text, the response headers (keys
	/// upper-case, as WWW gives them) and the error text when the request failed.
	/// </summary>
	public class BackendResult
	{
		public string Url;
		public string Method;
		public HttpStatusCode StatusCode;
		public string Body;
		public string Error;
		public Dictionary<string, string> ResponseHeaders = new Dictionary<string, string>();

		public bool IsSuccess
		{
			get { return string.IsNullOrEmpty(Error); }
		}
	}
}
