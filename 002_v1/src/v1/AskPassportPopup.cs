using UnityEngine;
using System;
using System.Collections.Generic;
using v2;

namespace v1
{
	/// <summary>
	/// This is the gate popup. It shows the collected passes and offers to buy, ask for, connect
	/// for, or play to unlock.
	/// </summary>
	public class AskPassportPopup : BaseBigPopup 
	{ 
		private Button buttonClose;
		private Button buttonBuy;
		private Button buttonAsk;
		private Button buttonPlay;
		private ButtonWithReward buttonConnect;
		private tk2dTextMesh titleText;
		private tk2dTextMesh objectiveText;
		private tk2dTextMesh mainGoldText;
		private tk2dTextMesh timeLottoText;
		/// <summary>
		/// This is the number of passes collected for the gate, kept between 0 and 3 when shown.
		/// </summary>
		private int mapPiece = 0;//1,2,3...
		private int currentLevel = 0;
		private int currentMap = 0;
		private bool isWaitForServerResponse;
		private Transform timerNode;
		private bool isLoggingIn = false;

		void Start() 
		{
			JCGenericEvents.Inst().EnterPopup("AskPassportPopup");
			
			setupDefaultValues();
			
			//Hitmatrix for Gate Dialog
			JuiceCubesAnalytic.GetInstance().GateDialog();
			JuiceCubesAnalytic.GetInstance().RecordStartTime(JuiceCubesAnalytic.RecordText.GateNode1);
			
			//setup the button
			setupButton();
			
			//setup localization
			setLocalizationText();
			
			//select the button to display face or connect
			selectButtonToDisplay();
			
			//setup and display the timer
			setupTimeNode();
			
			//setup display text
			setupDiplayedText();
			
			//set up fb friend picture
			setupFriendsAndMapPiecesDisplay();
			
			registerButtonToButtonList(buttonClose);
			// With all 3 passes only the close button takes input. This also keeps the
			// PassportSale index below 3.
			if (mapPiece < UserInfo.PASSPORTS_PER_GATE)
			{
				registerSpeacialButtonToButtonList();	
			}
			
			toShow = true;
			
			SceneStateManager.SetCurrentSceneState(SceneStateManager.SceneStateType.AskPassport);
		}
		
		private void setupDefaultValues()
		{	
			currentLevel = UserInfoManager.UserInfo.GetLastUnlockedLevel(false, false);
			currentMap = LevelDataManager.GetCurrentLevelMap(currentLevel);
			node = transform.Find("TransformNode");
			// The gate level's high score holds the number of passes collected, from 0 to 3.
			mapPiece = UserInfoManager.UserInfo.GetLevelHighScore(UserInfoManager.UserInfo.levelId);
		}
		
		//Check if there were other users who have given a passport since last time we check the serveruserlist
		private int validateMapPieces(ServerFriendScore friendScoreListAtCurrentLevel)
		{		
			//Assume the number of passport collected on the server is valid
			//but check against the local storage
			//if local to 3 < number of passport collected
			//set local = number of passport collected
			if (friendScoreListAtCurrentLevel.friendScores.Count > mapPiece)
			{
				// This only ever raises the count and caps it at 3. For example, 5 friend scores
				// with 1 stored gives 3, both in the store and in mapPiece.
				int tempMapPiece = friendScoreListAtCurrentLevel.friendScores.Count;
				
				//Since a map can't have more than three stars. Set it to 3 if it is more than that
				if (tempMapPiece > UserInfo.PASSPORTS_PER_GATE)
				{
					tempMapPiece = UserInfo.PASSPORTS_PER_GATE;		
				}
				
				// This stops the count from being lowered when the stored value is already above
				// the capped server count.
				if (tempMapPiece > mapPiece)
				{
					UserInfoManager.UserInfo.SetLevelHiscore(UserInfoManager.UserInfo.levelId, tempMapPiece);
					mapPiece = tempMapPiece;
				}
			}
			return mapPiece;
		}
		
		/// <summary>
		/// setup the map piece
		/// 1.) Retrieve the friend score list at this level from the server
		///     1.1 validate the map pieces and display the friends' pictures
		/// 2.) else
		///     2.1 check local mapPiece count and display no of ticket. 
		/// </summary>
		private void setupFriendsAndMapPiecesDisplay()
		{
			if (ServerUserManager.inst.serverFriendScoreList != null)
			{
				ServerFriendScoreList serverFriendScoreList = ServerUserManager.inst.serverFriendScoreList;
				ServerFriendScore friendScoreListAtCurrentLevel = serverFriendScoreList.friendScoreList.Find( m => m.levelID == UserInfoManager.UserInfo.levelId);
				if (friendScoreListAtCurrentLevel != null)
				{
					//validate if new passport is given out server between the last time we check and now
					mapPiece = validateMapPieces(friendScoreListAtCurrentLevel);
					
					for (int i = 0; i < mapPiece; ++i)
					{
						attacheFriendPictureToFriendSocket(setupFriendSocket(i), friendScoreListAtCurrentLevel, i);
						setupTicket(i);
					}
				}
				else
				{
					//no friend at this level
					for (int i = 0; i < mapPiece; ++i)
					{
						setupFriendSocket(i);
						setupTicket(i);
					}
				}
			}
			// This can run after the block above, which sets the same sockets and tickets again.
			if (ServerUserManager.inst.fbFriendList == null)
			{
				//no fb friend list
				for (int i = 0; i < mapPiece; ++i)
				{
					setupFriendSocket(i);
					setupTicket(i);
				}
			}
		}

		/// <summary>
		/// Setup the ticket to be completed
		/// </summary>
		/// <param name="i">I.</param>
		private void setupTicket(int i)
		{
			// Each ticket child is named Ticket1 to Ticket3. Only the inner "Ticket" child is
			// checked for null.
			Transform ticket = node.Find("Ticket" + (i+1)).Find("Ticket");
			if (ticket != null)
			{
				ticket.GetComponent<tk2dAnimatedSprite>().Play("passportcheck");	
			}
		}

		/// <summary>
		/// Setup the socket where the user's facebook picture is
		/// </summary>
		/// <param name="i">I.</param>
		private Transform setupFriendSocket(int i, bool returnTransform = true)
		{
			Transform friendInd = node.Find("Ticket" + (i+1)).Find("FriendInd/Sprite");
			friendInd.Find("bg").GetComponent<tk2dSprite>().SetSprite("frame_unlock");
			return friendInd;
		}

		private void attacheFriendPictureToFriendSocket(Transform socket, ServerFriendScore friendScoreListAtCurrentLevel, int i)
		{
			// mapPiece can come from local storage and be larger than the server list, so the
			// index is checked against the list.
			if (i < friendScoreListAtCurrentLevel.friendScores.Count && ServerUserManager.inst.fbFriendList != null)
			{
				//check to see if the friend is on the user's fb friend list
				FacebookFriend friend = ServerUserManager.inst.fbFriendList.GetFriendById(friendScoreListAtCurrentLevel.friendScores[i].facebookID);
				
				if (friend != null)
				{
					//load the picture using the upper node as the anchor
					friend.LoadPicture(socket);
				}
			}
		}

		/// <summary>
		/// Setup the text string
		/// </summary>
		private void setLocalizationText()
		{
			Localization.setLocalizeText(node, "Title", Localization.res.AskPassportTitle.ToUpper());

			// For French Need to add ':'
			if (Localization.code == "fr-FR")
			{
				Localization.setLocalizeText(node.Find("PanelGold").transform, "YourBalance", Localization.res.YourBalance.ToUpper()+" :");
			}
			else
			{
				Localization.setLocalizeText(node.Find("PanelGold").transform, "YourBalance", Localization.res.YourBalance.ToUpper()+":");
			}

			if (UserInfoManager.UserInfo.GetLastUnlockedLevel(false, false) != 10002)
			{
				Localization.setLocalizeText(node, "Text", Localization.res.AskPassportDesc.ToUpper());	
			}
			else
			{
				Localization.setLocalizeText(node, "Text", Localization.res.AskPassportDescOld.ToUpper());	
			}
		}

		
		private void setupMainGoldText()
		{
			mainGoldText = node.Find("PanelGold/Text").gameObject.GetComponent<tk2dTextMesh>();
			mainGoldText.text = UserInfoManager.UserInfo.gold.ToString();
						
			mainGoldText.Commit();	
		}

		/// <summary>
		/// Setups the dipslayed text.
		/// </summary>
		private void setupDiplayedText()
		{
			//if magePiece(not including the one from the server and just local) >= 3
			if (mapPiece >= UserInfo.PASSPORTS_PER_GATE)
			{
				mapPiece = UserInfo.PASSPORTS_PER_GATE;//Set to 3 manually because due to the server status checking, the mapPiece could be 
							//over 3 if the user unlocks a map somewhere in between his Fb log in and opening of the ask for passport popup
							//Because the Asked For passport is only used for local purpose, it doesn't matter what the server's is as long as 
							//we keep it bounded by 3
				
				//Set the body text into something less commercial
				setupBodyText();
			}
			else
			{
				setupMainGoldText();
			}
		}
		
		private void setupBodyText()
		{
			// Level ids start at 10000 and chapters start at 1. For example, levelId 10002 shows
			// chapter 3.
			string chapterText = Localization.res.GENERIC_Chapter.ToUpper().Replace("{0}", "" + (UserInfoManager.UserInfo.levelId +1 - UserInfo.GATE_LEVEL_ID));
			tk2dTextMesh bodyTextMesh = node.Find("Text").gameObject.GetComponent<tk2dTextMesh>();
			bodyTextMesh.text = chapterText;
			bodyTextMesh.Commit();
			// The gold panel is moved out of view, not disabled.
			node.Find("PanelGold").transform.Translate(1000f, 1000f, 1000f);//Just move the bloody thing out of the screen
		}

		private void setupTimeNode()
		{
			timerNode = node.Find("TimerNode");
			timeLottoText = timerNode.Find("Anim/Text").gameObject.GetComponent<tk2dTextMesh>();
		}
		
		private void setupButton()
		{
			buttonClose = node.Find("ButtonClose").gameObject.GetComponent<Button>();
			buttonBuy = node.Find("ButtonBuy").gameObject.GetComponent<Button>();
			buttonPlay = node.Find("ButtonPlay").gameObject.GetComponent<Button>();
		}

		/// <summary>
		/// add all the button into the list
		/// </summary>
		private void registerButtonToButtonList(Button button)
		{
			btnList.Add(button);
		}

		private void registerSpeacialButtonToButtonList()
		{
			if (buttonAsk != null)
				btnList.Add(buttonAsk);
			if (buttonConnect != null)
				btnList.Add(buttonConnect);
			if (buttonPlay != null)
			{
				buttonPlay.SetText(Localization.res.PlayToUnlock.ToUpper());
				if (!Localization.IsTrueTypeFont())
				{
					if (Localization.code == "en-US" || Localization.code == "de-DE")
					{
						buttonPlay.transform.Find("Anim/Text").GetComponent<tk2dTextMesh>().scale = new Vector3(70f,70f,1f);
					}
					else
					{
						buttonPlay.transform.Find("Anim/Text").GetComponent<tk2dTextMesh>().scale = new Vector3(50f,50f,1f);
					}
				}
				btnList.Add(buttonPlay);
				btnList.Add(node.Find("DifficultySymbol").GetComponent<Button>());
			}
			
			// PassportSale is indexed by the pass count. This method only runs when mapPiece is
			// below 3, so the index is 0 to 2.
			buttonBuy.transform.Find("Anim/Price").GetComponent<tk2dTextMesh>().text = 	GameConfig.inst.PassportSale[mapPiece].ToString();
			buttonBuy.SetText(Localization.res.UnlockNow.ToUpper());
			if (!Localization.IsTrueTypeFont())
			{
				if (Localization.code == "en-US" || Localization.code == "it-IT")
				{
					buttonBuy.transform.Find("Anim/Text").GetComponent<tk2dTextMesh>().scale = new Vector3(70f,70f,1f);
				}
				else
				{
					buttonBuy.transform.Find("Anim/Text").GetComponent<tk2dTextMesh>().scale = new Vector3(50f,50f,1f);
				}
			}
			btnList.Add(buttonBuy);
		}
		
		/// <summary>
		/// Select between connect button or ask button
		/// </summary>
		private void selectButtonToDisplay()
		{
			if (ServerUserManager.inst.IsLoggedIn)
			{
				buttonAsk = node.Find("ButtonAsk").gameObject.GetComponent<Button>();
				buttonAsk.SetText(Localization.res.AskPassportAskBtn.ToUpper());
				// The connect button is hidden by scaling it to zero. With buttonConnect null it
				// is never registered or checked for input.
				node.Find("ButtonConnect/Anim").localScale = Vector3.zero;
				
				buttonConnect = null;
			}
			else
			{
				buttonConnect = node.Find("ButtonConnect").GetComponent<ButtonWithReward>();
				buttonConnect.SetupRewardIcon();
				buttonConnect.SetText(Localization.res.Connect.ToUpper());
			}
		}
		
		public override void Update()
		{
			base.Update();
			
			//check if it's still current level or not, it's not just exit
			if (UserInfoManager.UserInfo.levelId != currentLevel)
				return;
			
			//setup timer
			TimeSpan ts = UserInfoManager.UserInfo.GetPassportTime();
			if (ts != TimeSpan.Zero)
			{
				// The timer plays its scale-in animation only while it is collapsed at 0.001, so
				// the animation starts once and not every frame.
				if (Mathf.Abs(timerNode.Find("Anim").localScale.x - 0.001f) <= Mathf.Epsilon)
				{
					timerNode.Find("Anim").GetComponent<Animation>().Play("ScaleIN");
				}
				
				// The seconds are rounded up, so the last part of a second shows as 01 and not as
				// 00.
				TimeSpan shown = TimeSpan.FromSeconds(Math.Ceiling(ts.TotalSeconds));
				timeLottoText.text = shown.Hours.ToString("00") + ":" + shown.Minutes.ToString("00") + ":" + shown.Seconds.ToString("00");
				timeLottoText.Commit();
			}
			else if (UserInfoManager.UserInfo.startPassportTime != 0)
			{
				//because there is a delay between the popup is opened and it is refreshed, 
				//we will display the time as 0, and eventually when it is refresh, it will update accordingly
				timeLottoText.text = "00:00:00";
				timeLottoText.Commit();
			}
			
			// Bounded by 3 as mapPiece is, so a stored count above 3 does not restart the popup.
			int storedMapPiece = Math.Min(UserInfoManager.UserInfo.GetLevelHighScore(UserInfoManager.UserInfo.levelId), UserInfo.PASSPORTS_PER_GATE);
			//Do the double check to make sure the 3 stars has been achieve when the popup is still active
			//We will close the previous popup and open a new one
			if (storedMapPiece != mapPiece)
			{
				// Re-running Start rebuilds the popup from the stored high score, so a pass that
				// arrives while the popup is open redraws the tickets and buttons.
				// validateMapPieces stores its value before this check can see it, so a server
				// update alone does not restart the popup.
				Start();
			}
		}

		/// <summary>
		/// Determines whether this instance process input the specified pressed released hold ray.
		/// </summary>
		/// <returns><c>true</c> if this instance process input the specified pressed released hold ray; otherwise, <c>false</c>.</returns>
		/// <param name="pressed">If set to <c>true</c> pressed.</param>
		/// <param name="released">If set to <c>true</c> released.</param>
		/// <param name="hold">If set to <c>true</c> hold.</param>
		/// <param name="ray">Ray.</param>
		public override bool ProcessInput(bool pressed, bool hold, bool released, Ray ray)
		{
			if (toDestroy)
				return false;
			
			if (isWaitForServerResponse)
				return false;

			//to prevent the button getting pressed twice, done just in case. Push this to another frame
			if (!isLoggingIn)
			{
				if (buttonClose != null && buttonClose.ProcessInput(pressed, hold, released, ray))
				{
					JuiceCubesAnalytic.GetInstance().GateButton(buttonClose.name);
					SceneStateManager.SwitchToPreviousScene();
					// This tells the map to close all popups after the scene goes back.
					SceneManager.inst.PushMessageData(new MessageData()
					{
						From = MessageDefinition.ASKPASSPORT_POPUP,
						To = MessageDefinition.LEVELSELECT_MANAGER,
						EventType = GetMessageData.MessageType.CloseAllPopup
					});
					
					PopupManager.inst.DespawnPopup(this);
					
					return true;
				}
				else if (mapPiece < UserInfo.PASSPORTS_PER_GATE && buttonBuy != null && buttonBuy.ProcessInput(pressed, hold, released, ray))
				{
					JuiceCubesAnalytic.GetInstance().GateButton(buttonBuy.name);
					JuiceCubesAnalytic.GetInstance().PassportAction(UserInfoManager.UserInfo.GetLastUnlockedLevel(false, false), UserInfoManager.UserInfo.GetPassportTime(), true);
					// This blocks all input until GetGoldCallback runs, either straight away below
					// or when the store popup returns.
					isWaitForServerResponse = true;
					
					if (UserInfoManager.UserInfo.gold >= GameConfig.inst.PassportSale[mapPiece])
					{
						// With enough gold the callback runs at once, on the same path the store
						// takes when it returns.
						GetGoldCallback("FullPassport");
					}
					else
					{
						PopupManager.inst.SpawnSpecialPopup(POPUP_TYPE.StorePopup, "FullPassport", GetGoldCallback);
					}
					
					return true;
				}
				else if (buttonAsk != null && buttonAsk.ProcessInput(pressed, hold, released, ray))
				{
					JuiceCubesAnalytic.GetInstance().GateButton(buttonAsk.name);
					if (!ServerUserManager.inst.SocialHelper.IsLoggedIn)
						ServerUserManager.inst.OpenSession(SessionOpenedCallback, FailOpenSessionCallback);
					else
						SessionOpenedCallback(string.Empty);
					
					return true;
				}
				else if (buttonConnect != null && buttonConnect.ProcessInput(pressed, hold, released, ray))
				{
					JuiceCubesAnalytic.GetInstance().GateButton(buttonConnect.name);
					ServerUserManager.inst.LoadAllInitialServerUserData(LoginSuccessCallback, LoginFailCallback);
					// There is no return here, so the play button check below still runs.
					isLoggingIn = true;
				}
				// This is a separate if, not else if. After a connect press in the same frame the
				// play button is still checked.
				if (buttonPlay != null && buttonPlay.ProcessInput(pressed, hold, released, ray))
				{	
					//check ticket
					if (UserInfoManager.UserInfo.Ticket > 0)
					{
						// The refill time is stamped only when the stock was full before this
						// spend, so refilling is counted from this play.
						if (UserInfoManager.UserInfo.IsTicketFull())
							UserInfoManager.UserInfo.lastPlayTime = DateTime.Now.ToFileTime();
						
						UserInfoManager.UserInfo.Ticket--;
						// Saved before the scene load so the spent ticket is stored.
						UserInfoManager.Save();
						
						SceneManager.inst.LoadScene("GameScreen", false, true);
					}
					else
					{
						PopupManager.inst.SpawnPopup(POPUP_TYPE.NoTicketPopup, "MapScene");
					}
				}
			}
			
			return false;
		}

		public void SessionOpenedCallback(string param)
		{
			// The server is checked before the Facebook request is sent. A failure goes to the
			// same handler as a failed session.
			ServerUserManager.inst.CheckServerStatus((bool success, BackendResult result) => {
				if (success)
				{
					ServerUserManager.inst.MakeFacebookRequest(ServerMessageType.AskPassport, UserInfoManager.UserInfo.levelId);
					JuiceCubesAnalytic.GetInstance().MailBoxActivity(JuiceCubesAnalytic.MailAction.RequestPassport);
				}
				else
				{
					FailOpenSessionCallback(result.Body);
				}
			});
		}

		/// <summary>
		/// Facebook session fail callback
		/// </summary>
		/// <param name="message">Message.</param>
		public void FailOpenSessionCallback(string message)
		{
			// The generic error is shown only when the message is not treated as maintenance.
			if (!BackendPopupChecker.CheckForMaintenanceMode(message))
			{
				PopupManager.inst.SpawnPopup(POPUP_TYPE.ErrorPopup);
			}
		}

		/// <summary>
		/// Login success callback
		/// this checks to see if the user needs to go to a new scene
		/// </summary>
		/// <param name="param">Parameter.</param>
		public void LoginSuccessCallback(string param)
		{
			isLoggingIn = false;
			// If the gate level is still the last unlocked level from the server, the popup is
			// rebuilt with the new pass count. Otherwise the player is already past this gate (gate
			// ids sit above the level ids, so past it is a lower or a later gate's id).
			if (currentLevel == UserInfoManager.UserInfo.GetLastUnlockedLevel(true, false))
			{	
				//update the mapPiece once the level detail is called from the server
				Start();
			}
			else
			{
				//Despawn all the popup first and if the new unlock level is supposed to be at another map
				Main.inst.currentLevelData = null;//clear the current level data, so that it will force map to load from Level.txt again
				
				int newUnlockedLevel = UserInfoManager.UserInfo.GetLastUnlockedLevel(true, false);
				int newUnlockedLevelMap = LevelDataManager.GetCurrentLevelMap(newUnlockedLevel);
				
				// On the same map it is enough to go back and close every popup. A different map
				// needs LevelSelect loaded again.
				if (newUnlockedLevelMap == currentMap)
				{
					SceneStateManager.SwitchToPreviousScene();
					PopupManager.inst.DespawnAllPopup();
				}
				else
				{
					SceneManager.inst.LoadScene("LevelSelect", true, true);
				}
			}
		}

		/// <summary>
		/// Fail to login callback
		/// </summary>
		/// <param name="param">Parameter.</param>
		public void LoginFailCallback(string param)
		{
			isLoggingIn = false;
			if (!BackendPopupChecker.CheckForMaintenanceMode(param))
			{
				PopupManager.inst.SpawnPopup(POPUP_TYPE.ErrorPopup);
			}
		}

		/// <summary>
		/// Gets the gold callback.
		/// </summary>
		/// <param name="param">Action.</param>
		public void GetGoldCallback(string param)
		{
			// Cleared first, so input works again even when the store returns without the
			// "FullPassport" result or without enough gold.
			isWaitForServerResponse = false;
			
			//now collect full passport
			if (param == "FullPassport" && UserInfoManager.UserInfo.gold >= GameConfig.inst.PassportSale[mapPiece])
			{
				// Buys the passes still missing. With mapPiece 1 this gives 2.
				UserInfoManager.UserInfo.passport = UserInfo.PASSPORTS_PER_GATE - mapPiece;
				
				AdXUtillity.logEvent("Buy_gate");
				JCGenericEvents.Inst().CustEvents.PassportEvent(JCCustomEvents.PassportEventType.Buy, UserInfoManager.UserInfo.passport, string.Empty, GameConfig.inst.PassportSale[mapPiece]);
				JuiceCubesAnalytic.GetInstance().PassportAction(UserInfoManager.UserInfo.GetLastUnlockedLevel(false, false), UserInfoManager.UserInfo.GetPassportTime(), false);
				MainLoader.Instance.Wallet.SpendGold(GameConfig.inst.PassportSale[mapPiece],
				                                                         "Passport" + UserInfoManager.UserInfo.passport.ToString(),
				                                                         Wallet.GoldChangeReason.DefaultSpend);
				ItemTransactionReporter.GetInstance().ReportItemTransaction<int>(ItemTransactionReporter.ItemType.ChapterUnlock, currentLevel);
				MessageData messageData = new MessageData();
				messageData.EventType = GetMessageData.MessageType.UpdateFullPassport;
				messageData.From = MessageDefinition.GETGOLD_POPUP;
				messageData.To = MessageDefinition.LEVELSELECT_MANAGER;
				SceneManager.inst.PushMessageData(messageData);
				PopupManager.inst.DespawnPopup(this);	
				
				SceneStateManager.SwitchToPreviousScene();
			}
		}
		
		protected override void CheckSceneStateMessage()
		{
			List<MessageData> messageDataList = SceneStateManager.GetMessageDataListForThisDestination(SceneStateManager.SceneStateType.AskPassport);
			
			if (messageDataList != null && messageDataList.Count > 0)
			{
				foreach (MessageData messageData in messageDataList)
				{
					if (messageData.EventType == GetMessageData.MessageType.ClosePopup)
					{
						PopupManager.inst.DespawnPopup(this);
						SceneStateManager.SwitchToPreviousScene();
					}
				}
				
				// Messages are cleared after being handled, so each ClosePopup takes effect once.
				SceneStateManager.ClearMessageDataFromDestination(SceneStateManager.SceneStateType.AskPassport);
			}
		}
	}
}
