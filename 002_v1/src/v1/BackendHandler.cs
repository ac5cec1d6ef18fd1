using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Text;
using UnityEngine;

namespace v1
{
	/// <summary>
	/// The game's backend client, over WWW: each request goes to the server address with the game
	/// id, token, version, user id, user item id and access token as headers, and its answer comes
	/// back as a BackendResult on a later frame. A request not answered within the timeout fails;
	/// a 401 answer raises OnUnauthorizedRequest. Serves both IBackendHandler interfaces (the
	/// compressed flag of the v1 one is not used: bodies go out as plain JSON).
	/// </summary>
	public class BackendHandler : global::IBackendHandler, IBackendHandler
	{
		private MonoBehaviour engine;
		private string gameId;
		private string gameToken;
		private string gameVersion;
		private string userId;
		private string userItemId;
		private string accessToken;
		private float timeout = 20f;

		// ClearRegisteredCallbacks starts a new generation; requests of an earlier one answer nobody.
		private int callbackGeneration;

		public event RequestNotification RequestStarted;
		public event RequestNotification RequestStopped;
		public event Action OnUnauthorizedRequest;

		public bool SimulateFailure { get; set; }

		public void Init(MonoBehaviour engine, string gameId, string gameToken, string gameVersion, string userId = null, string userItemId = null, string accessToken = null, float timeout = 20f)
		{
			this.engine = engine;
			this.gameId = gameId;
			this.gameToken = gameToken;
			this.gameVersion = gameVersion;
			this.userId = userId;
			this.userItemId = userItemId;
			this.accessToken = accessToken;
			this.timeout = timeout;
		}

		public void MakeBackendRequest(string url, BackendCallback callback)
		{
			Send(url, callback, null, IWWW2_HttpMethod.GET, null);
		}

		public void MakeBackendRequest(string url, BackendCallback callback, IJsonSerializable body, IWWW2_HttpMethod httpMethod, Hashtable customHeaders = null)
		{
			Send(url, callback, body != null ? body.ToJson() : null, httpMethod, customHeaders);
		}

		public void MakeBackendRequest(string url, BackendCallback callback, string body, IWWW2_HttpMethod httpMethod)
		{
			Send(url, callback, body, httpMethod, null);
		}

		// The global interface names its own IWWW2_HttpMethod, with the same members in the same order.
		void global::IBackendHandler.MakeBackendRequest(string url, BackendCallback callback, IJsonSerializable body, global::IWWW2_HttpMethod httpMethod, Hashtable customHeaders)
		{
			MakeBackendRequest(url, callback, body, (IWWW2_HttpMethod)(int)httpMethod, customHeaders);
		}

		void global::IBackendHandler.MakeBackendRequest(string url, BackendCallback callback, string body, global::IWWW2_HttpMethod httpMethod)
		{
			MakeBackendRequest(url, callback, body, (IWWW2_HttpMethod)(int)httpMethod);
		}

		public void MakeBackendRequest(string url, BackendCallback callback, bool compressed)
		{
			MakeBackendRequest(url, callback);
		}

		public void MakeBackendRequest(string url, BackendCallback callback, IJsonSerializable body, IWWW2_HttpMethod httpMethod, bool compressed)
		{
			MakeBackendRequest(url, callback, body, httpMethod);
		}

		public void MakeBackendRequest(string url, BackendCallback callback, string body, IWWW2_HttpMethod httpMethod, bool compressed)
		{
			MakeBackendRequest(url, callback, body, httpMethod);
		}

		public void ClearRegisteredCallbacks()
		{
			callbackGeneration++;
		}

		public string GetUserID()
		{
			return userId;
		}

		public string GetUserItemID()
		{
			return userItemId;
		}

		public bool HasInternetConnectivity()
		{
			return Application.internetReachability != NetworkReachability.NotReachable;
		}

		private void Send(string url, BackendCallback callback, string body, IWWW2_HttpMethod httpMethod, Hashtable customHeaders)
		{
			engine.StartCoroutine(RequestRoutine(url, callback, body, httpMethod, customHeaders));
		}

		private IEnumerator RequestRoutine(string url, BackendCallback callback, string body, IWWW2_HttpMethod httpMethod, Hashtable customHeaders)
		{
			int generation = callbackGeneration;
			// AUTO sends a POST when there is a body and a GET otherwise; WWW only sends GET and
			// POST, so PUT, UPDATE and DELETE go as a POST naming the method in a header.
			if (httpMethod == IWWW2_HttpMethod.AUTO)
			{
				httpMethod = body != null ? IWWW2_HttpMethod.POST : IWWW2_HttpMethod.GET;
			}
			string method = httpMethod.ToString();

			Dictionary<string, string> headers = new Dictionary<string, string>();
			headers["GAME-ID"] = gameId ?? string.Empty;
			headers["GAME-TOKEN"] = gameToken ?? string.Empty;
			headers["VERSION"] = gameVersion ?? string.Empty;
			if (userId != null) headers["USER-ID"] = userId;
			if (userItemId != null) headers["USER-ITEM-ID"] = userItemId;
			if (accessToken != null) headers["ACCESS-TOKEN"] = accessToken;
			if (customHeaders != null)
			{
				foreach (DictionaryEntry entry in customHeaders)
				{
					headers[entry.Key.ToString().ToUpperInvariant()] = entry.Value.ToString();
				}
			}
			byte[] postData = null;
			if (httpMethod != IWWW2_HttpMethod.GET)
			{
				headers["Content-Type"] = "application/json";
				postData = Encoding.UTF8.GetBytes(body ?? string.Empty);
				if (httpMethod != IWWW2_HttpMethod.POST)
				{
					headers["X-HTTP-METHOD-OVERRIDE"] = method;
				}
			}

			if (RequestStarted != null) RequestStarted(url, method);

			BackendResult result = new BackendResult { Url = url, Method = method };
			if (SimulateFailure)
			{
				result.StatusCode = HttpStatusCode.ServiceUnavailable;
				result.Error = "Simulated failure";
				result.Body = "Simulated failure";
			}
			else
			{
				WWW www = new WWW(url, postData, headers);
				// The timeout is real time, as a network timeout is.
				DateTime deadline = DateTime.UtcNow.AddSeconds(timeout);
				while (!www.isDone && DateTime.UtcNow < deadline)
				{
					yield return null;
				}
				if (!www.isDone)
				{
					result.StatusCode = HttpStatusCode.RequestTimeout;
					result.Error = "Request timeout";
					result.Body = result.Error;
				}
				else
				{
					result.ResponseHeaders = www.responseHeaders;
					result.StatusCode = StatusOf(www.responseHeaders, www.error);
					result.Body = www.text;
					result.Error = www.error;
					if (result.Error != null && string.IsNullOrEmpty(result.Body))
					{
						result.Body = result.Error;
					}
				}
			}

			if (RequestStopped != null) RequestStopped(url, method);
			if (result.StatusCode == HttpStatusCode.Unauthorized && OnUnauthorizedRequest != null)
			{
				OnUnauthorizedRequest();
			}
			// The server's version check refuses the VERSION sent: the game must be updated.
			if (result.StatusCode == HttpStatusCode.UpgradeRequired)
			{
				PopupManager.inst.OpenForceUpdateWindow();
			}
			if (callback != null && generation == callbackGeneration)
			{
				callback(result);
			}
		}

		// The code from the STATUS line ("HTTP/1.1 200 OK"); without one, 0 when the request
		// failed to connect.
		private static HttpStatusCode StatusOf(Dictionary<string, string> headers, string error)
		{
			string status;
			if (headers.TryGetValue("STATUS", out status))
			{
				string[] parts = status.Split(' ');
				int code;
				if (parts.Length > 1 && int.TryParse(parts[1], out code))
				{
					return (HttpStatusCode)code;
				}
			}
			return error == null ? HttpStatusCode.OK : (HttpStatusCode)0;
		}
	}
}
