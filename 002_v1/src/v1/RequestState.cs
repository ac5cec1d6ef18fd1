/*
 * Carries a web request and its error text, both starting null.
 */
using System.Net;
namespace v1 {
	public class RequestState
	{
		public WebRequest webRequest;
		public string errorMessage;
		
		public RequestState()
		{
			this.webRequest = null;
			this.errorMessage = null;
		}
	}	
}
