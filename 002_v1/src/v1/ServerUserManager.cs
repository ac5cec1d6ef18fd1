using System;
using System.Collections.Generic;
using System.Linq;
using Facebook.MiniJSON;
using Facebook.Unity;
using UnityEngine;

namespace v1
{
	/// <summary>
	/// The player's account on the game's server and what comes with it: the Facebook session
	/// (SocialHelper), the player and friends, the friends' scores, the hearts sent, the activities
	/// reported, and the gift manager. A boot object: made on first use and kept across scenes.
	/// The server is GameConfig.ServerAddress, reached through a BackendHandler.
	/// </summary>
	public class ServerUserManager : MonoBehaviour
	{
		private static ServerUserManager instance;

		public static ServerUserManager inst
		{
			get
			{
				if (instance == null)
				{
					new GameObject("ServerUserManager").AddComponent<ServerUserManager>();
				}
				return instance;
			}
		}

		private const string GAME_ID = "puzzle";
		private const string GAME_TOKEN = "puzzle-client";

		public GiftManager giftManager;

		public FacebookHelper SocialHelper;

		/// <summary>
		/// Whether the player is signed in to the game's server (through Facebook).
		/// </summary>
		public bool IsLoggedIn { get; private set; }

		public FacebookFriend fbUser;
		public FacebookFriendList fbFriendList;
		public InvitableFriendList fbFriendNotInstallList;
		public ServerFriendScoreList serverFriendScoreList;

		/// <summary>
		/// Answer GetFriendNotInstallApp; callers set them before the call.
		/// </summary>
		public Action<string> successEventCallBack;
		public Action<string> failedEventCallBack;

		private BackendHandler backend;
		private List<AlreadySentHeartList> alreadySentHeartList = new List<AlreadySentHeartList>();

		public string SocialName
		{
			get { return fbUser != null ? fbUser.Name : string.Empty; }
		}

		void Awake()
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
			giftManager = new GiftManager();
			SocialHelper = new FacebookHelper();
			SocialHelper.Init(null);
			backend = new BackendHandler();
			backend.Init(this, GAME_ID, GAME_TOKEN, Application.version);
		}

		private string ServerUrl(string path)
		{
			return GameConfig.inst.ServerAddress.TrimEnd('/') + path;
		}

		/// <summary>
		/// Asks the server for its status; the answer's Date header is the server clock
		/// (GoogleTime reads it).
		/// </summary>
		public void CheckServerStatus(Action<bool, BackendResult> callback)
		{
			backend.MakeBackendRequest(ServerUrl("/status"), delegate (BackendResult result)
			{
				callback(result.IsSuccess, result);
			});
		}

		/// <summary>
		/// Opens the Facebook session only.
		/// </summary>
		public void OpenSession(Action<string> success, Action<string> fail)
		{
			SocialHelper.Login(delegate (bool ok, string message)
			{
				if (ok)
				{
					success(message);
				}
				else
				{
					fail(message);
				}
			});
		}

		/// <summary>
		/// Signs in: opens the Facebook session, reads the player, signs in to the server, then
		/// loads the friends, their scores and the hearts already sent. success or fail runs once,
		/// at the end; a failure of the server gives a message containing "server".
		/// </summary>
		public void LoadAllInitialServerUserData(Action<string> success, Action<string> fail)
		{
			OpenSession(delegate (string message)
			{
				FB.API("me?fields=id,name,first_name", HttpMethod.GET, delegate (IGraphResult me)
				{
					if (!string.IsNullOrEmpty(me.Error))
					{
						fail(me.Error);
						return;
					}
					fbUser = new FacebookFriend
					{
						Id = me.ResultDictionary["id"].ToString(),
						Name = me.ResultDictionary["name"].ToString(),
						FirstName = me.ResultDictionary.ContainsKey("first_name") ? me.ResultDictionary["first_name"].ToString() : null,
					};
					SignIn(success, fail);
				});
			}, fail);
		}

		private void SignIn(Action<string> success, Action<string> fail)
		{
			Dictionary<string, object> body = new Dictionary<string, object>
			{
				{ "socialId", fbUser.Id },
				{ "name", fbUser.Name },
				{ "firstName", fbUser.FirstName },
			};
			backend.MakeBackendRequest(ServerUrl("/users/login"), delegate (BackendResult result)
			{
				Dictionary<string, object> reply = result.IsSuccess ? Json.Deserialize(result.Body) as Dictionary<string, object> : null;
				if (reply == null)
				{
					fail(ServerFailure(result));
					return;
				}
				backend.Init(this, GAME_ID, GAME_TOKEN, Application.version, reply["userId"].ToString(), reply["userItemId"].ToString(), reply["accessToken"].ToString());
				LoadFriends(success, fail);
			}, Json.Serialize(body), IWWW2_HttpMethod.POST);
		}

		private void LoadFriends(Action<string> success, Action<string> fail)
		{
			SocialHelper.GetFriends(delegate (bool ok, FriendDataList friends)
			{
				if (!ok)
				{
					fail("Could not read the friend list");
					return;
				}
				fbFriendList = new FacebookFriendList();
				fbFriendList.AddRange(friends.Select(f => new FacebookFriend { Id = f.SocialId, Name = f.Name, FirstName = f.Name.Split(' ')[0] }));

				string ids = Json.Serialize(new Dictionary<string, object> { { "ids", fbFriendList.Select(f => f.Id).ToList() } });
				backend.MakeBackendRequest(ServerUrl("/scores/friends"), delegate (BackendResult result)
				{
					Dictionary<string, object> reply = result.IsSuccess ? Json.Deserialize(result.Body) as Dictionary<string, object> : null;
					if (reply == null)
					{
						fail(ServerFailure(result));
						return;
					}
					serverFriendScoreList = ReadFriendScores(reply);
					backend.MakeBackendRequest(ServerUrl("/messages/sent?type=" + ServerMessageType.SendTicket), delegate (BackendResult sentResult)
					{
						Dictionary<string, object> sentReply = sentResult.IsSuccess ? Json.Deserialize(sentResult.Body) as Dictionary<string, object> : null;
						if (sentReply == null)
						{
							fail(ServerFailure(sentResult));
							return;
						}
						alreadySentHeartList = ReadSent(sentReply);
						IsLoggedIn = true;
						success("Login was successful!");
					});
				}, ids, IWWW2_HttpMethod.POST);
			});
		}

		private static string ServerFailure(BackendResult result)
		{
			// A maintenance reply is passed on as it is, for BackendPopupChecker to read.
			if (result.Body != null && result.Body.Contains("\"maintenance\""))
			{
				return result.Body;
			}
			return "The server did not answer: " + (result.Error ?? result.Body);
		}

		private static ServerFriendScoreList ReadFriendScores(Dictionary<string, object> reply)
		{
			ServerFriendScoreList list = new ServerFriendScoreList();
			foreach (Dictionary<string, object> level in (List<object>)reply["friendScoreList"])
			{
				ServerFriendScore score = new ServerFriendScore { levelID = Convert.ToInt32(level["levelID"]) };
				foreach (Dictionary<string, object> detail in (List<object>)level["friendScores"])
				{
					score.friendScores.Add(new ServerFriendScoreDetail { facebookID = detail["facebookID"].ToString(), score = Convert.ToInt32(detail["score"]) });
				}
				list.friendScoreList.Add(score);
			}
			return list;
		}

		private static List<AlreadySentHeartList> ReadSent(Dictionary<string, object> reply)
		{
			return ((List<object>)reply["sent"]).Cast<Dictionary<string, object>>().Select(s => new AlreadySentHeartList
			{
				facebookId = s["facebookId"].ToString(),
				LastSendingTime = DateTime.Parse(s["lastSendingTime"].ToString(), null, System.Globalization.DateTimeStyles.RoundtripKind).ToUniversalTime(),
			}).ToList();
		}

		/// <summary>
		/// Signs out of Facebook, and so of the game's server.
		/// </summary>
		public void Logout()
		{
			SocialHelper.Logout();
			IsLoggedIn = false;
		}

		/// <summary>
		/// The friends a heart went to, with when it last went.
		/// </summary>
		public List<AlreadySentHeartList> GetAlreadySendHeartFriends()
		{
			return alreadySentHeartList;
		}

		/// <summary>
		/// Loads the friends without the game into fbFriendNotInstallList, then runs
		/// successEventCallBack or failedEventCallBack.
		/// </summary>
		public void GetFriendNotInstallApp()
		{
			SocialHelper.GetInviatableFriends(delegate (bool ok, InvitableFriendList friends)
			{
				if (ok)
				{
					fbFriendNotInstallList = friends;
					if (successEventCallBack != null) successEventCallBack(string.Empty);
				}
				else
				{
					if (failedEventCallBack != null) failedEventCallBack("Could not read the invitable friends");
				}
			});
		}

		/// <summary>
		/// Reports an activity of the player to the server (a finished level with its score keeps
		/// the player's best score there). Nothing is sent while signed out.
		/// </summary>
		public void AddServerActivity(ActivityType type, string[] parameters)
		{
			if (!IsLoggedIn)
			{
				return;
			}
			string body = Json.Serialize(new Dictionary<string, object> { { "type", type.ToString() }, { "params", parameters } });
			backend.MakeBackendRequest(ServerUrl("/activities"), delegate (BackendResult result)
			{
				if (!result.IsSuccess)
				{
					Debug.LogWarning("ServerUserManager.AddServerActivity " + type + " failed: " + result.Body);
				}
			}, body, IWWW2_HttpMethod.POST);
		}

		/// <summary>
		/// Sends a heart to a friend as a Facebook app request, records it on the server and
		/// answers success with the request id.
		/// </summary>
		public void MakeFacebookSendHeartRequest(string facebookId, Action<string> success)
		{
			SocialHelper.SendItem(Localization.res.SendTicket, ServerMessageType.SendTicket.ToString(), new string[] { facebookId }, delegate (bool ok, string requestId, string[] to)
			{
				if (!ok)
				{
					return;
				}
				RecordMessage(ServerMessageType.SendTicket, to, UserInfoManager.UserInfo.levelId, delegate
				{
					success(requestId);
				});
			}, Localization.res.SendTicketRequestTitle);
		}

		/// <summary>
		/// Opens the Facebook request dialog for the message type (asks go to friends chosen in
		/// the dialog) and records the request on the server.
		/// </summary>
		public void MakeFacebookRequest(ServerMessageType type, int levelId)
		{
			string message;
			string title;
			bool ask = true;
			switch (type)
			{
				case ServerMessageType.AskPassport:
					message = Localization.res.AskPassport;
					title = Localization.res.AskPassportRequestTitle;
					break;
				case ServerMessageType.AskTicket:
					message = Localization.res.AskTicket;
					title = Localization.res.AskTicketRequestTitle;
					break;
				case ServerMessageType.AskMoreMove:
					message = Localization.res.AskMoreMove;
					title = Localization.res.AskTicketRequestTitle;
					break;
				case ServerMessageType.SendTicket:
					message = Localization.res.SendTicket;
					title = Localization.res.SendTicketRequestTitle;
					ask = false;
					break;
				case ServerMessageType.SendPassport:
					message = string.Format(Localization.res.SendPassport, levelId);
					title = Localization.res.SendPassportRequestTitle;
					ask = false;
					break;
				case ServerMessageType.SendMoreMove:
					message = string.Format(Localization.res.SendMoreMove, levelId);
					title = Localization.res.SendTicketRequestTitle;
					ask = false;
					break;
				default:
					Debug.LogWarning("ServerUserManager.MakeFacebookRequest: " + type + " is not a Facebook request");
					return;
			}
			Action<bool, string, string[]> sent = delegate (bool ok, string requestId, string[] to)
			{
				if (ok)
				{
					RecordMessage(type, to, levelId, null);
				}
			};
			if (ask)
			{
				SocialHelper.AskItem(message, type.ToString(), sent, title);
			}
			else
			{
				SocialHelper.SendRequest(message, sent, title);
			}
		}

		private void RecordMessage(ServerMessageType type, string[] to, int levelId, Action done)
		{
			string body = Json.Serialize(new Dictionary<string, object> { { "type", type.ToString() }, { "to", to }, { "levelId", levelId } });
			backend.MakeBackendRequest(ServerUrl("/messages"), delegate (BackendResult result)
			{
				Dictionary<string, object> reply = result.IsSuccess ? Json.Deserialize(result.Body) as Dictionary<string, object> : null;
				if (reply == null)
				{
					Debug.LogWarning("ServerUserManager.RecordMessage " + type + " failed: " + result.Body);
					return;
				}
				if (type == ServerMessageType.SendTicket)
				{
					alreadySentHeartList = ReadSent(reply);
				}
				if (done != null) done();
			}, body, IWWW2_HttpMethod.POST);
		}
	}
}
