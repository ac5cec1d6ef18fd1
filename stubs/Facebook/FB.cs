// Stand-in for the Facebook SDK for Unity (Facebook.Unity: FB, AccessToken, results), written for this project: nobody is logged in until a login is asked for; a login goes through for the stand-in's user unless the data folder's facebook.json says {"refuseLogin": true}; graph calls answer from a small friend list.
using System;
using System.Collections.Generic;
using System.Linq;
using Facebook.MiniJSON;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();

	public delegate void HideUnityDelegate(bool isUnityShown);

	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public enum HttpMethod
	{
		GET,
		POST,
		DELETE,
	}

	public enum OGActionType
	{
		SEND,
		ASKFOR,
		TURN,
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }

		public string TokenString { get; internal set; }
		public string UserId { get; internal set; }
		public DateTime ExpirationTime { get; internal set; }
		public IEnumerable<string> Permissions { get; internal set; }
	}

	/// <summary>A user the stand-in knows: the player or one of the player's friends.</summary>
	public class FakeUser
	{
		public string Id;
		public string Name;
		public string FirstName;
		/// <summary>Friends with the app installed come from me/friends; the others from me/invitable_friends.</summary>
		public bool Installed;
	}

	public static class FB
	{
		// Who logs in and the friend list (tests may change them).
		public static FakeUser Me = new FakeUser { Id = "100001", Name = "Alex Player", FirstName = "Alex", Installed = true };
		public static List<FakeUser> Friends = new List<FakeUser>
		{
			new FakeUser { Id = "100002", Name = "Bea Friend", FirstName = "Bea", Installed = true },
			new FakeUser { Id = "100003", Name = "Carl Friend", FirstName = "Carl", Installed = true },
			new FakeUser { Id = "100004", Name = "Dana Friend", FirstName = "Dana", Installed = false },
		};

		static int s_NextId = 1;

		// The user's setting in the data folder (facebook.json).
		class Settings
		{
			public bool refuseLogin;
		}

		public static bool IsInitialized { get; private set; }

		public static bool IsLoggedIn
		{
			get { return AccessToken.CurrentAccessToken != null; }
		}

		/// <summary>
		/// Marks the SDK initialized and calls onInitComplete before returning, with onHideUnity
		/// and authResponse ignored, whereas the Facebook SDK calls it back once its own
		/// initialization has finished.
		/// </summary>
		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
		{
			Debug.Log("FB.Init");
			IsInitialized = true;
			if (onInitComplete != null)
				onInitComplete();
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			LogIn(permissions, callback);
		}

		public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			LogIn(permissions, callback);
		}

		/// <summary>
		/// No login dialog appears here. The outcome depends only on facebook.json, read and
		/// publish logins behave the same, and the callback runs before the call returns.
		/// </summary>
		static void LogIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			Settings settings = UserFiles.Read<Settings>("facebook.json");
			bool allowed = settings == null || !settings.refuseLogin;
			Debug.Log("FB.LogIn allowed=" + allowed);
			Result result = new Result();
			if (allowed)
			{
				List<string> granted = AccessToken.CurrentAccessToken != null ? AccessToken.CurrentAccessToken.Permissions.ToList() : new List<string>();
				if (permissions != null)
					granted.AddRange(permissions.Where(p => !granted.Contains(p)));
				AccessToken.CurrentAccessToken = new AccessToken
				{
					UserId = Me.Id,
					TokenString = "token-" + Me.Id + "-" + (s_NextId++),
					ExpirationTime = DateTime.UtcNow.AddDays(60),
					Permissions = granted,
				};
				result.Set(new Dictionary<string, object> { { "user_id", Me.Id }, { "access_token", AccessToken.CurrentAccessToken.TokenString } });
				result.AccessToken = AccessToken.CurrentAccessToken;
			}
			else
			{
				result.Cancelled = true;
				result.Set(new Dictionary<string, object> { { "cancelled", true } });
			}
			if (callback != null)
				callback(result);
		}

		public static void LogOut()
		{
			Debug.Log("FB.LogOut");
			AccessToken.CurrentAccessToken = null;
		}

		/// <summary>
		/// Only a few requests are answered here, synchronously: GET of me, me/friends and
		/// me/invitable_friends, a POST with method=delete, and other POSTs under me/. Any other
		/// query gets an error result, whereas the Facebook SDK sends the request to the Graph API.
		/// </summary>
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
		{
			Debug.Log("FB.API " + method + " " + query + (formData != null ? " " + string.Join(",", formData.Select(p => p.Key + "=" + p.Value)) : ""));
			Result result = new Result();
			if (!IsLoggedIn)
			{
				result.Error = "Not logged in";
				result.Set(new Dictionary<string, object>());
			}
			else
			{
				string path = query.Split('?')[0].Trim('/');
				if (method == HttpMethod.GET && path == "me")
				{
					result.Set(UserDictionary(Me));
				}
				else if (method == HttpMethod.GET && path == "me/friends")
				{
					result.Set(new Dictionary<string, object> { { "data", Friends.Where(f => f.Installed).Select(f => (object)new Dictionary<string, object> { { "id", f.Id }, { "name", f.Name } }).ToList() } });
				}
				else if (method == HttpMethod.GET && path == "me/invitable_friends")
				{
					result.Set(new Dictionary<string, object> { { "data", Friends.Where(f => !f.Installed).Select(f => (object)new Dictionary<string, object>
					{
						{ "id", "invite-" + f.Id },
						{ "name", f.Name },
						{ "picture", new Dictionary<string, object> { { "data", new Dictionary<string, object> { { "url", "https://graph.facebook.com/" + f.Id + "/picture" } } } } },
					}).ToList() } });
				}
				else if (method == HttpMethod.POST && formData != null && formData.ContainsKey("method") && formData["method"] == "delete")
				{
					result.Set(new Dictionary<string, object> { { "success", true } });
				}
				else if (method == HttpMethod.POST && path.StartsWith("me/"))
				{
					result.Set(new Dictionary<string, object> { { "id", Me.Id + "_" + (s_NextId++) } });
				}
				else
				{
					result.Error = "Unsupported request: " + method + " " + query;
					result.Set(new Dictionary<string, object>());
				}
			}
			if (callback != null)
				callback(result);
		}

		static Dictionary<string, object> UserDictionary(FakeUser user)
		{
			return new Dictionary<string, object> { { "id", user.Id }, { "name", user.Name }, { "first_name", user.FirstName } };
		}

		public static void AppRequest(string message, OGActionType actionType, string objectId, IEnumerable<string> to, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
		{
			SendAppRequest(message + " (" + actionType + " " + objectId + ")", to, null, callback);
		}

		public static void AppRequest(string message, IEnumerable<string> to = null, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null, int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
		{
			SendAppRequest(message, to, excludeIds, callback);
		}

		// With no recipients given, the dialog's choice is every friend not excluded.
		static void SendAppRequest(string message, IEnumerable<string> to, IEnumerable<string> excludeIds, FacebookDelegate<IAppRequestResult> callback)
		{
			Debug.Log("FB.AppRequest " + message + " to " + (to != null ? string.Join(",", to) : "(dialog)"));
			Result result = new Result();
			if (!IsLoggedIn)
			{
				result.Error = "Not logged in";
				result.Set(new Dictionary<string, object>());
			}
			else
			{
				List<string> recipients = to != null ? to.ToList() : Friends.Select(f => f.Id).Where(id => excludeIds == null || !excludeIds.Contains(id)).ToList();
				result.RequestID = "request-" + (s_NextId++);
				result.To = recipients;
				result.Set(new Dictionary<string, object> { { "request", result.RequestID }, { "to", recipients.Cast<object>().ToList() } });
			}
			if (callback != null)
				callback(result);
		}

		public static void FeedShare(string toId = "", Uri link = null, string linkName = "", string linkCaption = "", string linkDescription = "", Uri picture = null, string mediaSource = "", FacebookDelegate<IShareResult> callback = null)
		{
			Debug.Log("FB.FeedShare " + link + " " + linkName);
			Result result = new Result();
			if (!IsLoggedIn)
			{
				result.Error = "Not logged in";
				result.Set(new Dictionary<string, object>());
			}
			else
			{
				result.PostId = Me.Id + "_" + (s_NextId++);
				result.Set(new Dictionary<string, object> { { "id", result.PostId } });
			}
			if (callback != null)
				callback(result);
		}

		/// <summary>
		/// Only writes to the log here, whereas the Facebook SDK sends the event to Facebook's
		/// analytics.
		/// </summary>
		public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
		{
			Debug.Log("FB.LogAppEvent " + logEvent + " " + valueToSum + (parameters != null ? " " + string.Join(",", parameters.Select(p => p.Key + "=" + p.Value)) : ""));
		}

		/// <summary>
		/// Only writes to the log here, whereas the Facebook SDK reports the purchase to Facebook's
		/// analytics.
		/// </summary>
		public static void LogPurchase(float logPurchase, string currency = null, Dictionary<string, object> parameters = null)
		{
			Debug.Log("FB.LogPurchase " + logPurchase + " " + currency + (parameters != null ? " " + string.Join(",", parameters.Select(p => p.Key + "=" + p.Value)) : ""));
		}
	}

	public interface IResult
	{
		string Error { get; }
		IDictionary<string, object> ResultDictionary { get; }
		string RawResult { get; }
		bool Cancelled { get; }
	}

	public interface ILoginResult : IResult
	{
		AccessToken AccessToken { get; }
	}

	public interface IGraphResult : IResult
	{
		IList<object> ResultList { get; }
		Texture2D Texture { get; }
	}

	public interface IAppRequestResult : IResult
	{
		string RequestID { get; }
		IEnumerable<string> To { get; }
	}

	public interface IShareResult : IResult
	{
		string PostId { get; }
	}

	// One result type answers every kind of call.
	class Result : ILoginResult, IGraphResult, IAppRequestResult, IShareResult
	{
		public string Error { get; set; }
		public IDictionary<string, object> ResultDictionary { get; private set; }
		public string RawResult { get; private set; }
		public bool Cancelled { get; set; }
		public AccessToken AccessToken { get; set; }
		public IList<object> ResultList { get; set; }
		public Texture2D Texture { get; set; }
		public string RequestID { get; set; }
		public IEnumerable<string> To { get; set; }
		public string PostId { get; set; }

		public void Set(Dictionary<string, object> dictionary)
		{
			RawResult = Error == null ? Json.Serialize(dictionary) : string.Empty;
			ResultDictionary = dictionary;
		}
	}
}
