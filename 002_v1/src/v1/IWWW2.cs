/*
 * Declares an HTTP request contract: request and response headers, result text, status and error
 * values, and an Execute method with an optional callback.
 */
using System.Collections.Generic;
using System.Net;

namespace v1 {
	public interface IWWW2 {
		Dictionary<string, string> Headers { get; }

		Dictionary<string, string> ResponseHeaders { get; }

		string Text { get; }

		bool IsDone { get; }

		string Error { get; }

		int XErrorCode { get; }

		string HTTPMethod { get; }

		string Url { get; }

		string ContentType { get; }

		HttpStatusCode StatusCode { get; }

		void Execute(System.Action<IWWW2> callback = null);
	}
}
