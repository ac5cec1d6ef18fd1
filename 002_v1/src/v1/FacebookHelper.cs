/*
 * Wraps the Facebook Unity SDK behind ISocialHelper for the game: start-up and login with read
 * permissions, session checks, Graph queries for friend lists, app requests, share dialogs, event
 * logging and Open Graph activity posts. Asynchronous SDK results come back through private
 * handlers that forward to the caller's delegate. Each kind of call keeps its delegate in a single
 * field, so a new login, request or share replaces a still-pending callback. Profile pictures pass
 * through three layers: an in-memory dictionary, files read and written by UserProfilePicManager,
 * and a one-at-a-time download queue whose coroutines run on Main.inst. Init is expected to finish
 * before the other SDK calls are made.
 */
namespace v1
{
	using UnityEngine;

	using System.Collections;
	using System.Collections.Generic;
	using Facebook.Unity;
	using System;
	using System.Linq;
	using v2;
	using Facebook.MiniJSON;
	
	public class FacebookHelper : ISocialHelper 
	{
		/// <summary>
		/// Read permissions requested by Login. No publish permission is asked for here.
		/// </summary>
		static string[] permissions = new string[] 
		{
			"public_profile",
			"email",
			"user_friends",
		};

		/// <summary>
		/// One queued picture download: the URL to fetch, an optional Transform to show it on, and
		/// the callback used when there is no target.
		/// </summary>
		public class UserProfilePictureData
		{
			public string url;
			public Transform target;
			public Action<Texture> textureCallback;
		}


		public enum IMAGE_SIZE
		{
			small,
			normal,
			large,
			square
		}
		
		/// <summary>
		/// Single-slot callbacks filled by Login, the request methods and FacebookShareDialog, and
		/// read by the matching on... handlers.
		/// </summary>
		Action<bool,string> loginDelegate;
		Action<bool, string, string[]> sendRequestDelegate;
		Action<bool, string> shareEventDelegate;

		Action initCallBack;

		/// <summary>
		/// In-memory picture cache keyed by ConvertUrlToKey of the original URL. It lives as long
		/// as this helper, and a re-download overwrites its entry.
		/// </summary>
		Dictionary<string, Texture> pictureProfileDics = new Dictionary<string, Texture>();

		/// <summary>
		/// True while a LoadPictureRoutine is running. loadImageByUrlKey checks it so that only one
		/// download runs at a time.
		/// </summary>
		bool isLoading;

		bool testAnalytics = true;

		/// <summary>
		/// Pending downloads in arrival order. Index 0 is the one in flight and is removed only
		/// when its routine ends.
		/// </summary>
		List<UserProfilePictureData> downloadPictureQueue = new List<UserProfilePictureData>();

		/// <summary>
		/// Opens the "FacebookHelper" profiler section, which onInitComplete closes, and keeps the
		/// callback so that handler can run it once the SDK reports it is ready.
		/// </summary>
		public void Init(Action callback)
		{
			Profiler.Start("FacebookHelper");
			initCallBack = callback;
			FB.Init(this.onInitComplete, this.onHideUnity);
        }

		public bool IsLoggedIn
		{
			get { return FB.IsLoggedIn; }
		}

		#region Login

		/// <summary>
		/// Starts a profiler section that onLoginComplete ends. If a session already exists, no
		/// dialog is shown: onLoginComplete(null) is called at once, and because the result is null
		/// and FB.IsLoggedIn is true, the caller gets (true, "Login was successful!").
		/// </summary>
		public void Login(Action<bool, string> callBack)
		{
			Profiler.Start("FB::Login");
			loginDelegate = callBack;

			if (FB.IsLoggedIn)
            {
                this.onLoginComplete(null);
            }
            else
            {
                FB.LogInWithReadPermissions(permissions, this.onLoginComplete);
            }
			
		}

		/// <summary>
		/// Requests no permission. The callback is simply run at once when it is not null.
		/// </summary>
		public void AskUserPublishPermission(Action callback)
		{
			if(callback != null)
				callback();
		}

		#endregion

		#region User Session
		/// <summary>
		/// Reports whether the stored token can still reach the Graph API by querying "me". Without
		/// a token holding a user id, it returns false at once and makes no request.
		/// </summary>
		public void ValidateSession(Action<bool> callback)
		{
			Profiler.Start("FacebookHelper::ValidateSession");
			
			//this is checking connection
			if (Facebook.Unity.AccessToken.CurrentAccessToken != null && !String.IsNullOrEmpty(Facebook.Unity.AccessToken.CurrentAccessToken.UserId))
			{
				FB.API("me", HttpMethod.GET, (IGraphResult result) =>
				{
					//true : connected , false : not connected

					bool isConnected = String.IsNullOrEmpty(result.Error) || result.Error.Contains("java.net.UnknownHostException");

					Profiler.End("FacebookHelper::ValidateSession");

					callback(isConnected);
				});
			}
			else
			{
				Profiler.End("FacebookHelper::ValidateSession");

				callback(false);
			}
		}
		#endregion

		#region API Call
		/// <summary>
		/// Shared gate for Graph calls. With no token, or a token without a user id, an
		/// OfflineGraphResult is handed to the callback at once, and without a callback nothing
		/// happens.
		/// </summary>
		private void APICall(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, Dictionary<string, string> formData = null)
		{
			//this is checking connection
			if (Facebook.Unity.AccessToken.CurrentAccessToken != null && !String.IsNullOrEmpty(Facebook.Unity.AccessToken.CurrentAccessToken.UserId))
			{
				FB.API(query, method, callback, formData);
			}
			else if(callback != null)
			{
				callback(new OfflineGraphResult());
			}
		}
		#endregion

		#region Player Profile
		public void GetFriends(Action<bool, FriendDataList> callback)
		{
			// Fetches a single page with limit 1000 and offset 0. No further pages are requested.
			APICall("me/friends?limit=1000&offset=0", HttpMethod.GET, (IGraphResult result) =>
			{
				// Success needs both a non-empty raw body and no error text. On failure the list
				// passed on is null, not empty.
				bool isSuccess = !string.IsNullOrEmpty(result.RawResult) && string.IsNullOrEmpty(result.Error);

				if (!isSuccess)
				{
					callback(isSuccess, null);
					return;
				}

				FriendDataList dataList = new FriendDataList();

				// A successful reply without a "data" key still reports success, with an empty
				// list.
				if(result.ResultDictionary.ContainsKey("data"))
				{                   
                    IList friendsData = result.ResultDictionary["data"] as IList;

					foreach(IDictionary s in friendsData)
					{
						dataList.Add( new FriendData()
						{
							SocialId = s["id"].ToString(),
							Name = s["name"].ToString(),
                        });
                    }
                }

                callback(isSuccess, dataList);

            });
        }

		/// <summary>
		/// Same flow as GetFriends, but also asks for a 150x150 picture for each entry.
		/// </summary>
		public void GetInviatableFriends(Action<bool, InvitableFriendList> callback)
		{
			int size = 150;
			APICall("me/invitable_friends?fields=picture.width(" + size + ").height(" + size + "),name", HttpMethod.GET, (IGraphResult result) =>
			{
				bool isSuccess = !string.IsNullOrEmpty(result.RawResult) && string.IsNullOrEmpty(result.Error);

				if (!isSuccess)
				{
					callback(isSuccess, null);
					return;
				}

				InvitableFriendList dataList = new InvitableFriendList();

				if(result.ResultDictionary.ContainsKey("data"))
				{                   
                    IList friendsData = result.ResultDictionary["data"] as IList;

					foreach(IDictionary s in friendsData)
					{
						dataList.Add( new InvitableFriendData()
						{
							InvitationId = s["id"].ToString(),
							Name = s["name"].ToString(),
							ProfilePictureUrl = ((s["picture"] as IDictionary)["data"] as IDictionary)["url"].ToString()
						});
                    }
                }

                callback(isSuccess, dataList);

            });
		}
		#endregion

		#region Logout
		public void Logout()
		{
			FB.LogOut();
		}

		/// <summary>
		/// Empty string, never null, when there is no current token. AccessToken below follows the
		/// same rule.
		/// </summary>
		public string SocialUserId
		{
			get 
			{
				if (Facebook.Unity.AccessToken.CurrentAccessToken != null)
				{
					return Facebook.Unity.AccessToken.CurrentAccessToken.UserId;
				}

				return string.Empty;
			}
		}

		public string AccessToken
		{
			get 
			{ 
				if (Facebook.Unity.AccessToken.CurrentAccessToken != null)
				{
					return Facebook.Unity.AccessToken.CurrentAccessToken.TokenString;
				}
				
				return string.Empty;
			}
		}
		#endregion

		#region Event Logging
		/// <summary>
		/// Sends the purchase to the SDK when testAnalytics is set or the build is not a sandbox.
		/// Otherwise it only writes a Unity log line: for parameters {level: 3} the text is "level
		/// : 3 &gt;&gt; ".
		/// </summary>
		public void LogPurchaseEvent(float price, string currencyCode = null, Dictionary<string, object> parameters = null)
		{
			if(testAnalytics || !ValidationService.IsSandbox)
			{
				FB.LogPurchase(price, currencyCode, parameters);
			}
			else
			{
				string paramStr = string.Empty;

				if(parameters != null)
				{
					foreach(var param in parameters)
					{
						paramStr += param.Key + " : " + param.Value + " >> ";
					}
				}

				Debug.Log("Logging Purchase FB Event : Price : " + price + "Currency code : " + currencyCode + " Params : " + paramStr);
			}
		}

		/// <summary>
		/// Same pattern as LogPurchaseEvent, gated on Debug.isDebugBuild. sum is passed as the
		/// event's value to FB.LogAppEvent.
		/// </summary>
		public void LogEvent(string eventName, Dictionary<string, object> parameters = null, float? sum = null)
		{
			if (testAnalytics || !Debug.isDebugBuild)
			{
            	FB.LogAppEvent(eventName, sum, parameters);
			}
			else
			{
				string paramStr = string.Empty;

				if(parameters != null)
				{
					foreach(var param in parameters)
					{
						paramStr += param.Key + " : " + param.Value + " >> ";
					}
				}

				Debug.Log("Logging FB Event : " + eventName + " Sum : " + sum + " Params : " + paramStr);
			}
		}
		#endregion

		#region Request
		/// <summary>
		/// All four request methods store their callback in sendRequestDelegate, so only the latest
		/// request's callback is kept, and onSendRequestCallback handles every result.
		/// </summary>
		public void SendItem(string message, string itemId, string[] to, Action<bool, string, string[]> callback, string title = "")
		{
            this.sendRequestDelegate = callback;
            FB.AppRequest(message, OGActionType.SEND, itemId, to, string.Empty, title, this.onSendRequestCallback);
		}

		public void AskItem(string message, string itemId, Action<bool, string, string[]> callback, string title = "")
		{
            this.sendRequestDelegate = callback;
            FB.AppRequest(message, OGActionType.ASKFOR, itemId, null, string.Empty, title, this.onSendRequestCallback);
		}

		public void Invite(string message, string[] to, Action<bool, string, string[]> callback, string title)
		{
            this.sendRequestDelegate = callback;
            FB.AppRequest(message, to, null, null, null, string.Empty, title, this.onSendRequestCallback);
		}

		public void SendRequest(string message, Action<bool, string, string[]> callback, string title = "", string[] to = null, string filters = "", string[] excludesIds = null)
		{
            this.sendRequestDelegate = callback;
            FB.AppRequest(message, to, null, excludesIds, null, string.Empty, title, this.onSendRequestCallback);
		}
		#endregion

		#region Post & Delete Request
		public void PostActivity(string actionType, Dictionary<string, string> param)
		{
			// Builds the action path as "me/<AppName>:<action>"; for example AppName "game" and
			// actionType "post" give "me/game:post". Unlike PostActivityFeed, this skips both the
			// token and the permission check.
			FB.API(String.Format("me/" + FacebookURL.AppName() + ":{0}", actionType), Facebook.Unity.HttpMethod.POST, null, param);
		}

		public void DeleteRequest(string requestId)
		{
			// Deletion is sent as a POST carrying a form field method=delete. The result is
			// ignored by an empty callback.
			Dictionary<string, string> param = new Dictionary<string, string>();
			param.Add("method", "delete");
			FB.API(requestId, Facebook.Unity.HttpMethod.POST, delegate (IGraphResult result) { }, param);
		}

		#endregion

		#region Permission

		private bool CheckCancelled(IDictionary dictionaryResult)
		{
			// True only when the key is present and its text parses as a boolean true. bool.Parse
			// throws on any other text.
			return dictionaryResult.Contains("cancelled") && bool.Parse(dictionaryResult["cancelled"].ToString());
		}

		#endregion

		#region Feed

		public void PostActivityFeed(string actionString, Dictionary<string, string> parameters)
		{
			// Login asks only for read permissions, so the post goes out only when there is a
			// current token and it already has publish_actions. Otherwise nothing is sent.
			if (Facebook.Unity.AccessToken.CurrentAccessToken != null && Facebook.Unity.AccessToken.CurrentAccessToken.Permissions.Contains("publish_actions"))
			{
				APICall(string.Format("me/" + FacebookURL.AppName() + ":{0}", actionString), Facebook.Unity.HttpMethod.POST, null, parameters);
			}
		}

		/// <summary>
		/// The link falls back to GameConfig.inst.FacebookUrlShort when uri is null, and the
		/// picture falls back to a fixed image when pictureURL is empty.
		/// </summary>
		public void FacebookShareDialog(string name, string caption, string description, Action<bool, string> callback, string uri = null, string toId = "", string pictureURL = "")
		{
			Dictionary<string, object> fbShareFormData = new Dictionary<string, object>
			{
				{ "link", uri != null ? uri : GameConfig.inst.FacebookUrlShort },
				{ "linkName", name },
				{ "picture", pictureURL != string.Empty ? pictureURL : "https://assets.studio.example/juicecubes/images/ios152.png" },
				{ "linkCaption", caption },
				{ "linkDescription", description },
			};

			// The ContainsKey checks always pass here, because the dictionary was just built with
			// all five keys.
			Uri link = new Uri (fbShareFormData.ContainsKey ("link") ? fbShareFormData ["link"].ToString () : string.Empty);
			Uri picture = new Uri (fbShareFormData.ContainsKey ("picture") ? fbShareFormData ["picture"].ToString () : string.Empty);
			this.shareEventDelegate = callback;
			FB.FeedShare (toId, link, fbShareFormData.ContainsKey ("linkName") ? fbShareFormData ["linkName"].ToString () : string.Empty,
				fbShareFormData.ContainsKey ("linkCaption") ? fbShareFormData ["linkCaption"].ToString () : string.Empty,
				fbShareFormData.ContainsKey ("linkDescription") ? fbShareFormData ["linkDescription"].ToString () : string.Empty,
				picture, string.Empty, this.onShareEventCallback);
		}

		#endregion

		#region On

		/// <summary>
		/// The result counts as sent only when its dictionary has a "request" key. The caller then
		/// gets the request id and the recipients from result.To.
		/// </summary>
		private void onSendRequestCallback(IAppRequestResult result)
        {
            if (this.sendRequestDelegate != null)
            {
				if (!result.ResultDictionary.ContainsKey("request"))
                {
					this.sendRequestDelegate(false, null, null);
                    return;
                }
  
                var usersTo = result.To.ToArray();
                this.sendRequestDelegate(true, result.RequestID, usersTo);
			}

		}

		private void onShareEventCallback(IShareResult result)
		{
			if (this.shareEventDelegate != null)
			{
				// && binds tighter than ||, so this reads as (error is non-empty) or cancelled.
				// Either one reports false. The raw result is passed on in both cases.
				if (result.Error != null &&  result.Error != string.Empty || result.Cancelled)
				this.shareEventDelegate(false, result.RawResult);
				else
				this.shareEventDelegate(true, result.RawResult);
			}
		}
		#endregion

		#region Profile Picture
		/// <summary>
		/// On a cache hit the callback attaches the picture. On a download, LoadPictureRoutine
		/// attaches it to target itself and skips this callback, because the target is passed
		/// along.
		/// </summary>
		public void LoadProfilePicture(string socialId, Transform target)
		{
			string url = this.GetImageUrlBySocialId(socialId);

			this.CachePicture(url, delegate(Texture texture) 
			{
				attachPicture(target, texture);
			}, target);
		}

		public void GetProfilePictureBySocialId(string socialId, Action<Texture> textureCallback)
		{
			string url = this.GetImageUrlBySocialId(socialId);

			this.CachePicture(url, delegate(Texture texture) 
			{ 
				textureCallback(texture);
			});
		}

		public void GetProfilePictureByUrl(string url, Action<Texture> textureCallback)
		{
			this.CachePicture(url, delegate(Texture texture) 
			{ 
				textureCallback(texture);
			});
		}

		/// <summary>
		/// The redirect=false query makes the reply JSON describing the image, not the image
		/// itself. LoadPictureRoutine looks for that marker and makes a second request.
		/// </summary>
		public string GetImageUrlBySocialId(string socialId)
		{
			int size = 150;
			return "https://graph.facebook.com/" + socialId + "/picture?width=" + size + "&height=" + size + "&redirect=false";
		}

		private string ConvertUrlToKey(string url)
		{
			string converted = url.Replace("://", "_");
			converted = converted.Replace('/', '_');

			return converted;
		}


		/// <summary>
		/// The key parameter is the original URL. It is converted for the memory and file lookups,
		/// but the download gets the unconverted URL.
		/// </summary>
		private void CachePicture(string key, Action<Texture> textureCallback, Transform target = null)
		{
			string convertedKey = this.ConvertUrlToKey(key);

			Texture loadedPicture = this.pictureProfileDics.ContainsKey(convertedKey) ? this.pictureProfileDics[convertedKey] : null;
			if (loadedPicture == null)
			{
				loadedPicture = UserProfilePicManager.LoadPicture(convertedKey + ".jpg");
				// A stored file is refetched when it is missing, when UserProfilePicManager
				// reports it as due for an update, or when it is 50 pixels wide or less.
				if(loadedPicture == null || UserProfilePicManager.IsFBImageNeededUpdate(convertedKey + ".jpg") || loadedPicture.width <= 50)
				{
					loadImageByUrlKey(key, target, delegate(Texture texture)
					{
						// A null texture is never forwarded. loadImageByUrlKey hands no null to
						// this delegate from the shown code.
						if(texture != null)
							textureCallback(texture);
					});
				}
				else
				{
					loadedPicture.anisoLevel = 0;
					if(textureCallback != null)
						textureCallback(loadedPicture);
				}
			}
			else
			{
				if(textureCallback != null) { textureCallback(loadedPicture); }
			}
		}

		/// <summary>
		/// Replaces any child named "image" under target. A new sprite is added only for textures
		/// wider than 50 pixels, so a small or null texture just clears the old one.
		/// </summary>
		private void attachPicture(Transform target, Texture pic)
		{
			if (target != null)
			{
				var existImage = target.Find("image");
				if(existImage != null)
				{
					GameObject.Destroy(existImage.gameObject);
					existImage = null;
				}

	            if(pic != null && pic.width > 50)
	            {
		            GameObject go = new GameObject("image");
		            SpriteRenderer sr = go.AddComponent<SpriteRenderer>();
		            // At 1 pixel per unit the sprite is pic.height units tall. The scale below
		            // brings it to 100 local units, so a 150-pixel picture gets scale 100/150 ≈
		            // 0.667.
		            sr.sprite = Sprite.Create(pic as Texture2D, new Rect(0, 0, pic.width, pic.height), new Vector2(0.5f, 0.5f), 1f);
		            sr.sprite.name = "image";
		            
		            go.transform.parent = target;
		            go.transform.localScale = Vector3.one * 100 / pic.height;
		            go.transform.localPosition = Vector3.zero;
		            go.transform.localRotation = Quaternion.identity;
		            go.layer = target.gameObject.layer;
				}
			}

		}

        /// <summary>
        /// The request is queued first and started only when no routine is running. Otherwise the
        /// running routine picks it up when it finishes.
        /// </summary>
        private void loadImageByUrlKey(string url, Transform target, Action<Texture> textureCallback)
		{
			UserProfilePictureData pictureData = new UserProfilePictureData();
			pictureData.url = url;
			pictureData.target = target;
			pictureData.textureCallback = textureCallback;

			downloadPictureQueue.Add(pictureData);

			if(!isLoading)
			{
				// This class is not a MonoBehaviour, so the coroutine runs on Main.inst. It always
				// starts at the queue head.
				Main.inst.StartCoroutine(LoadPictureRoutine(downloadPictureQueue[0].url, downloadPictureQueue[0].target, downloadPictureQueue[0].textureCallback));
			}
        }

		private IEnumerator LoadPictureRoutine(string url, Transform target, Action<Texture> loadedTextureCallback)
		{
			isLoading = true;

	        WWW link = new WWW(url);

	        yield return link;

	        // On a download error nothing is cached or delivered, and execution falls through to
	        // the queue advance at the end.
	        if (link.error != null)
	        {
	        }
	        else if (link.isDone)
	        {
	            if (link.url.Contains("&redirect=false"))
	            {
	                // Reads data.url from the JSON reply and fetches that image. If that path is
	                // missing, it clears the flag, drops the head and starts the next entry before
	                // stopping.
	                Dictionary<string, object> json = Facebook.MiniJSON.Json.Deserialize(link.text) as Dictionary<string, object>;
	                if (json != null && json.ContainsKey("data") && json["data"] is Dictionary<string, object> && ((Dictionary<string, object>)json["data"]).ContainsKey("url"))
	                {
	                    link = new WWW(((Dictionary<string, object>)json["data"])["url"].ToString());
	                    yield return link;
	                }
	                else
	                {
						isLoading = false;
						downloadPictureQueue.RemoveAt(0);
						if(downloadPictureQueue.Count > 0)
						{
							Main.inst.StartCoroutine(LoadPictureRoutine(downloadPictureQueue[0].url, downloadPictureQueue[0].target, downloadPictureQueue[0].textureCallback));
						}
	                    yield break;
	                }
	            }

				Texture pic = link.texture;

				// The key comes from the original URL, not from the redirected one, so it matches
				// what CachePicture looks up.
				string dictKey = ConvertUrlToKey(url);

				if (this.pictureProfileDics.ContainsKey(dictKey))
				{
					this.pictureProfileDics[dictKey] = pic;
				}
				else
				{
					this.pictureProfileDics.Add(dictKey, pic);
				}

				// With a target the picture is attached and the callback is not called. Without a
				// target only the callback runs.
				if(target != null)
				{
					attachPicture(target, pic);
				}
				else
				{
					loadedTextureCallback(pic);
				}

	           	// Writes the picture to a file named with the same key plus ".jpg", which
	           	// CachePicture reads on later calls.
	           	Main.inst.StartCoroutine(UserProfilePicManager.SavePicture(dictKey + ".jpg", pic));
	        }

			// Clears the flag before removing the finished head and chaining the next entry, so
			// the queue drains one download after another.
			isLoading = false;
			downloadPictureQueue.RemoveAt(0);
			if(!isLoading && downloadPictureQueue.Count > 0)
			{
				Main.inst.StartCoroutine(LoadPictureRoutine(downloadPictureQueue[0].url, downloadPictureQueue[0].target, downloadPictureQueue[0].textureCallback));
			}
        }

		private Dictionary<string, object> parseString(string jsonString)
		{
			return Json.Deserialize(jsonString) as Dictionary<string, object>;
		}

		#endregion

		#region FB Events
		/// <summary>
		/// A non-null result with an error wins first. Otherwise the SDK's logged-in state decides
		/// between cancelled and success, which also covers the null result passed in from Login.
		/// </summary>
		private void onLoginComplete(ILoginResult result)
        {
			Profiler.End("FB::Login");

			if (result != null && result.Error != null)
            {
				if (loginDelegate != null)
				{
					loginDelegate(false, "Error Response:\n" + result.Error);
				}
            }
            else if (!Facebook.Unity.FB.IsLoggedIn)
            {
				if (loginDelegate != null)
				{
					loginDelegate(false, "Login cancelled by Player");
				}
            }
            else
            {
				if (loginDelegate != null)
				{
					loginDelegate(true, "Login was successful!");
				}
            }
        }

		/// <summary>
		/// Joins the permission list with ", ", giving "public_profile, email, user_friends".
		/// </summary>
		private string GetPermissionsCSV()
		{
			return string.Join(", ", permissions);
		}

		private void onInitComplete()
		{
			Profiler.End("FacebookHelper");
			if (initCallBack != null)
			{
				initCallBack();
			}
        }

        /// <summary>
        /// Freezes game time while the SDK hides the game and restores normal speed when it is
        /// shown again.
        /// </summary>
        private void onHideUnity(bool isGameShown)
        {
            if (!isGameShown)
            {
                Time.timeScale = 0;
            }
            else
            {
                Time.timeScale = 1;
            }
        }
		#endregion

		#region Facebook Post Activity Feed
		/// <summary>
		/// Fills the placeholders of the "level" template. Spaces are left as they are here, unlike
		/// in most of the posts below.
		/// </summary>
		public void FacebookPostCompletedLevel(int levelNo, int starGained, int scoreGained, string name)
		{
			string message = FacebookURL.FacebookCompletedLevelMessage["level"];

			message = message.Replace("[LevelNo]", levelNo.ToString());
			message = message.Replace("[StarGained]", starGained.ToString());
			message = message.Replace("[ScoreGained]", scoreGained.ToString());
			message = message.Replace("[Name]", name.ToString());

			Dictionary<string, string> param = new Dictionary<string, string>() {{"level", message}};
			
			this.PostActivityFeed("complete", param);  
		}

		public void FacebookPostCombineBomb(CubeType bombType, string name)
		{
			string message = string.Empty;

			// Only these three bomb types have a template. Any other type leaves the message
			// empty, and the check below then posts nothing.
			switch (bombType)
			{
				case CubeType.CrossColor:
					message = FacebookURL.FacebookCombineMultiFruitBombAndDynamiteMessage["bomb"];
					break;
				case CubeType.DoubleColor:
					message = FacebookURL.FacebookCombineMultiFruitBombAndBombMessage["bomb"];
					break;
				case CubeType.ScreenBomb:
					message = FacebookURL.FacebookCombineMultiFruitBombAndMultiFruitBombMessage["bomb"];
					break;
			}

			if(message != string.Empty)
			{
				message = message.Replace("[Name]", name.ToString());
				// Spaces are turned into "+" after the name is filled in, so spaces inside the
				// name are converted as well.
				message = message.Replace(" ", "+");

				Dictionary<string, string> param = new Dictionary<string, string>() { { "bomb", message } };
				
				this.PostActivityFeed("combine", param);
			}
		}

		public void FacebookPostUnlockBooster(string name, BoosterTypeDef type)
		{
			string message = FacebookURL.FacebookUnlockBoosterMessage["booster"];

			message = message.Replace("[Name]", name.ToString());
			// "[type]" receives the enum's name, and "[title]" receives the localized name with
			// "+" for spaces. Types not listed leave the title empty.
			message = message.Replace("[type]", type.ToString());

			string typeName = string.Empty;

			switch (type)
			{
				case BoosterTypeDef.FreezeTime:
					typeName = Localization.res.ShopFreezeTime;
					break;
				case BoosterTypeDef.ShuffleGameBoard:
					typeName = Localization.res.ShuffleGameBoardTitleText;
					break;
				case BoosterTypeDef.RemoveOneFruit:
					typeName = Localization.res.RemoveOneFruitTitleText;
					break;
				case BoosterTypeDef.SwitchTwoFruits:
					typeName = Localization.res.SwitchTwoFruitsTitleText;
					break;
				case BoosterTypeDef.MoreHeartSlots:
					typeName = Localization.res.ShopLife;
					break;
				case BoosterTypeDef.DestroyCastle:
					typeName = Localization.res.DestroyCastleTitleText;
					break;
			}

			typeName = typeName.Replace (" ", "+");
			message = message.Replace ("[title]", typeName);
			

			Dictionary<string, string> param = new Dictionary<string, string>() { { "booster", message } };
				
			this.PostActivityFeed("unlock", param);
		}

		/// <summary>
		/// Sends one "pass" post for each friend, with that friend's name and id, so an empty list
		/// posts nothing.
		/// </summary>
		public void FacebookPostPassFriend(int levelNo, string name, List<FacebookFriend> friends)
		{
			foreach (FacebookFriend friend in friends)
			{
				string message = FacebookURL.FacebookPassFriendMessage["profile"];

				message = message.Replace("[Name]", name.ToString());
				message = message.Replace("[FriendName]", friend.Name.ToString());
				message = message.Replace("[LevelNo]", levelNo.ToString());
				message = message.Replace("[FbId]", friend.Id.ToString());
				message = message.Replace(" ", "+");

				Dictionary<string, string> param = new Dictionary<string, string>() { { "profile", message } };
				this.PostActivityFeed("pass", param);
			}
		}

		/// <summary>
		/// Uses the same "unlock" action as FacebookPostUnlockBooster, told apart only by the
		/// "island" parameter key. Spaces are kept.
		/// </summary>
		public void FacebookPostUnlockIsland(string name)
		{
			string message = FacebookURL.FacebookUnlockMessage["island"];

			message = message.Replace("[Name]", name.ToString());

			Dictionary<string, string> param = new Dictionary<string, string>() { { "island", message } };

			this.PostActivityFeed("unlock", param);
		}

		/// <summary>
		/// The "heart" and "map_piece" posts both use the "give" action, and each converts spaces
		/// to "+".
		/// </summary>
		public void FacebookPostGaveTicket(string name)
		{
			string message = FacebookURL.FacebookGaveTicketMessage["heart"];

			message = message.Replace("[Name]", name.ToString());
			message = message.Replace (" ", "+");

			Dictionary<string, string> param = new Dictionary<string, string>() { { "heart", message } };
			this.PostActivityFeed("give", param);
		}

		public void FacebookPostGavePassport(string name)
		{
			string message = FacebookURL.FacebookGavePassportMessage["map_piece"];

			message = message.Replace("[Name]", name.ToString());
			message = message.Replace (" ", "+");

			Dictionary<string, string> param = new Dictionary<string, string>() { { "map_piece", message } };
			this.PostActivityFeed("give", param);
		}
		#endregion
	}
}
