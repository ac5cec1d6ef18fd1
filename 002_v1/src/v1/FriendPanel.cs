/*
 * Shows a per-level leaderboard of Facebook friends' high scores, or a single row with the
 * player's own score and a connect button when not logged in. Start picks up to six entries from
 * the friend score list for the current level, puts the player's own score and rank among them,
 * and fills the "FriendPanel" rows. Update and ProcessInput share the panel's x position, a fling
 * force and a scroll bound, so the row strip can be dragged, flung and eased back in range.
 * ProcessInput also routes taps to the connect, invite and heart buttons, whose requests report
 * back through the callbacks.
 */
namespace v1 {
	using UnityEngine;
	using System;
	using System.Collections.Generic;
	using System.Linq;

	public class FriendPanel : MonoBehaviour {
		
		private Button invitePanelButton;
		private ButtonWithReward buttonConnect;
		private Transform friendPanelObject;
		private Transform invitePanel;
		private ServerFriendScore friendScoreList;
		private List<ServerFriendRankDetail> showingList;
		/// <summary>
		/// Number of rows filled by Start; it sets the scroll bound.
		/// </summary>
		private int msgNo;
		/// <summary>
		/// Counts hold frames with small movement since the last release; it caps how long an
		/// earlier drag speed is kept.
		/// </summary>
		private int dragStopCount;
		/// <summary>
		/// Filled in the same order as showingList's rendered rows, so a button's index here is the
		/// index of its friend in showingList.
		/// </summary>
		private List<Button> sendHertBtnList;
		private List<Button> inviteBtnList;
		/// <summary>
		/// Friends with their last heart time, used to hide heart buttons sent less than 30 minutes
		/// ago.
		/// </summary>
		private List<AlreadySentHeartList> alreadySentHeartList;
		private List<FacebookFriend> suggestedFriends;
		private int currentLevel;

		private Vector2 oldInputPosition;
		private bool touch = false;

		private Button currentSendHeartBtn;
		private Button currentSendInviteBtn;
		private enum MovingState { Normal, GotoFirst, GotoMe }

		// For initial view
		private MovingState movingState = MovingState.Normal;
		public bool IsLoggingIn = false;
		public Action<string> LoginSuccessEvent;
		JuiceCubesAnalytic.FromScreen origin;

		/// <summary>
		/// Builds the panel from the current state; LoginSuccess and ReStartPopup call it again,
		/// and it replaces the button lists each time.
		/// </summary>
		void Start() {

			friendPanelObject = transform.Find("FriendPanelNode");
			invitePanel = transform.Find("ButtonInvite");
			invitePanel.gameObject.SetActive(true);
			Localization.setLocalizeText(transform, "Title", Localization.res.Hiscores.ToUpper());
			Transform invitePanelTransform = invitePanel.Find("Anim").transform;
			Localization.setLocalizeText(invitePanelTransform, "Text", Localization.res.Invite.ToUpper());

			Transform connectPanel = friendPanelObject.Find("ConnectPanel").transform;
			Localization.setLocalizeText(connectPanel, "Name", Localization.res.SOCIAL_FriendPanel_ConnectTease.ToUpper());
			buttonConnect = friendPanelObject.Find("ConnectPanel/ButtonConnectContainer/ButtonConnect").GetComponent<ButtonWithReward>();
			buttonConnect.SetText(Localization.res.Connect.ToUpper());
			buttonConnect.SetupRewardIcon();

			sendHertBtnList = new List<Button>();
			inviteBtnList = new List<Button>();

			LevelData data = Main.inst.currentLevelData;
			if (data != null)
				currentLevel = data.id;
			// Turns on the first six rows so the lookups below find them; unused rows are hidden
			// again at the end.
			for (int i = 1; i <= 6; ++i) {
				Transform trans = friendPanelObject.Find("FriendPanel" + i);
				if (trans != null)
					trans.gameObject.SetActive(true);
			}
			// The ranked list is shown only with a current level, a logged-in user and a loaded
			// server score list; otherwise the else branch shows the player alone.
			if (data != null && ServerUserManager.inst.IsLoggedIn && ServerUserManager.inst.serverFriendScoreList != null) {
				try {
					alreadySentHeartList = ServerUserManager.inst.GetAlreadySendHeartFriends();
					#region Change Score
					//1. Instantiate w/ New Score and new Details
					friendPanelObject.Find("ConnectPanel").gameObject.SetActive(false);
					friendPanelObject.Find("FriendPanel1").gameObject.SetActive(false);
					suggestedFriends = new List<FacebookFriend>();

					if (ServerUserManager.inst.serverFriendScoreList != null) {
						invitePanelButton = invitePanel.GetComponent<Button>();

						// During a seasonal event the seasonal scores are used and sorted highest
						// first, so the rank lookup below works on ordered data.
						if (SeasonalEventManager.GetInstance().IsUserInSeasonalEvent) {
							List<ServerFriendScore> serverFriendScores = v2.SeasonalProgressManager.GetInstance().GetSeasonalFriendScore();
							friendScoreList = serverFriendScores.Find(delegate (ServerFriendScore l) {
								return l.levelID == data.id;
							});

							// Sort list
							if (friendScoreList != null) {
								friendScoreList.friendScores = friendScoreList.friendScores.OrderByDescending(o => o.score).ToList();
							}
						}
                        else {
							// Creates an empty list so the Find below and the Add for a missing
							// level work.
							if (ServerUserManager.inst.serverFriendScoreList.friendScoreList == null) {
								ServerUserManager.inst.serverFriendScoreList.friendScoreList = new List<ServerFriendScore>();
							}
							friendScoreList = ServerUserManager.inst.serverFriendScoreList.friendScoreList.Find(delegate (ServerFriendScore l) {
								return l.levelID == data.id;
							});
						}

						showingList = new List<ServerFriendRankDetail>();

						int row = 1;

						int userCurrentScore = UserInfoManager.UserInfo.GetLevelHighScore(data.id);

						// This is to create this user data when not exists
						if (friendScoreList == null) {
							// No entry exists for this level, so one is created and stored in the
							// shared server list; later opens of the panel find it there.
							friendScoreList = new ServerFriendScore();
							friendScoreList.levelID = data.id;
							ServerUserManager.inst.serverFriendScoreList.friendScoreList.Add(friendScoreList);
						}
						if (friendScoreList.friendScores == null) {
							friendScoreList.friendScores = new List<ServerFriendScoreDetail>();
						}

						// Friends with no score are left out, so ranks count only friends who
						// scored.
						List<ServerFriendScoreDetail> detailList = friendScoreList.friendScores.FindAll(delegate (ServerFriendScoreDetail m) {
							return m.score > 0;
						});

						if (SeasonalEventManager.GetInstance().IsUserInSeasonalEvent) {
							userCurrentScore = v2.SeasonalProgressManager.GetInstance().GetLevelHighScore(data.id);
						}

						// With no score of its own, the player is left out and friends are ranked
						// by position; only the first six become rows.
						if (userCurrentScore <= 0) {
							showingList.AddRange(detailList.GetRange(0, detailList.Count).Select(m => new ServerFriendRankDetail { facebookID = m.facebookID, score = m.score, me = false, rank = detailList.IndexOf(m) + 1 }).ToList());		
						}
						else {
							// The player's zero-based rank is the index of the first friend with a
							// lower score. Ties stay ahead of the player. If no friend is lower,
							// the player is last.
							int myRank = detailList.FindIndex(delegate (ServerFriendScoreDetail m) {
								return m.score < userCurrentScore;
							});

							if (myRank == -1) {
								myRank = detailList.Count;
							}

							// Near the top, up to five friends plus the player are shown. Friends
							// at or after myRank move down one place. Example: scores 900, 700,
							// 500 and the player has 600. myRank is 2. The friends get ranks 1, 2
							// and 4, and the player gets rank 3.
							if (myRank < 5) {
								int currentMemberCount = detailList.Count < 5 ? detailList.Count : 5;
								for (int count = 0; count < currentMemberCount; ++count) {
									ServerFriendScoreDetail currentForm = detailList[count];
									int rank = count >= myRank ? count + 2 : count + 1;
									showingList.Add(new ServerFriendRankDetail { 
										facebookID = currentForm.facebookID, 
										me = false, 
										rank = rank, 
										score = currentForm.score
									});
								}
								showingList.Add(new ServerFriendRankDetail { 
									facebookID = ServerUserManager.inst.fbUser.Id, 
									me = true,  
									rank = myRank + 1, 
									score = userCurrentScore
								});
                            }
							else {
								// Further down, the list shows the top three, then the friends
								// just around the player, then the player. That makes six rows.
								showingList.AddRange(detailList.GetRange(0, 3).Select(m => new ServerFriendRankDetail { 
									facebookID = m.facebookID, 
									score = m.score, 
									me = false, 
									rank = detailList.IndexOf(m) + 1 
								}));

								if (myRank == detailList.Count) {
									// The player is last, so the two lowest friends are shown.
									// Example: with 7 friends, myRank is 7. Indexes 5 and 6 get
									// ranks 6 and 7, and the player gets rank 8.
									showingList.AddRange(detailList.GetRange(myRank - 2, 2).Select(m => new ServerFriendRankDetail { 
										facebookID = m.facebookID, 
										score = m.score, 
										me = false, 
										rank = detailList.IndexOf(m) + 1 
									}));
								} else if (myRank < detailList.Count) {
									// The friend just above and the one just below are shown.
									// Example: with myRank 6, index 5 gets rank 6 and index 6 gets
									// rank 8, leaving rank 7 for the player.
									showingList.Add(new ServerFriendRankDetail { 
										facebookID = detailList[myRank - 1].facebookID, 
										score = detailList[myRank - 1].score, 
										me = false, 
										rank = myRank 
									});
									showingList.Add(new ServerFriendRankDetail { 
										facebookID = detailList[myRank].facebookID, 
										score = detailList[myRank].score, 
										me = false, 
										rank = myRank + 2 
									});
								}

								showingList.Add(new ServerFriendRankDetail { 
									facebookID = ServerUserManager.inst.fbUser.Id, 
									me = true, 
									rank = myRank + 1, 
									score = userCurrentScore
								});
							}

						}
						
						// The entries were added out of order, with the player last, so sorting by
						// rank gives the display order.
						showingList = showingList.OrderBy(m => m.rank).ToList();

						foreach (ServerFriendRankDetail detail in showingList) {
							if (row <= 6) {
								Transform trans = friendPanelObject.Find("FriendPanel" + row);
								trans.gameObject.SetActive(true);

								tk2dTextMesh score = trans.Find("ScoreText").GetComponent<tk2dTextMesh>();
								Transform FriendInd = trans.Find("FriendInd");

								if (!detail.me) {
									var friend = ServerUserManager.inst.fbFriendList.GetFriendById(detail.facebookID);
									if (friend != null) {
										friend.LoadPicture(FriendInd);
										Localization.setLocalizeText(trans, "Name", "#" + detail.rank + "  " + friend.Name.ToUpper(), 11);
									} else {
										Debug.Log("No friend ID : " + detail.facebookID);
										Localization.setLocalizeText(trans, "Name", "#" + detail.rank + "  FRIEND");
									}
									// Shows the heart button for a friend and shifts the picture
									// left to make room; both are undone below if a heart was sent
									// in the last 30 minutes.
									trans.Find("ButtonHeart").GetComponent<Button>().gameObject.SetActive(true);
									FriendInd.localPosition = new Vector3(-26.9f, FriendInd.localPosition.y, FriendInd.localPosition.z);

									AlreadySentHeartList sentList = alreadySentHeartList.Find(delegate (AlreadySentHeartList f) {
										return f.facebookId == detail.facebookID;
									});
									if (sentList != null && sentList.LastSendingTime.AddMinutes(30) > DateTime.UtcNow) {
										trans.Find("ButtonHeart").GetComponent<Button>().gameObject.SetActive(false);
										FriendInd.localPosition = new Vector3(0.0f, FriendInd.localPosition.y, FriendInd.localPosition.z);
									}
								}
								else {
									ServerUserManager.inst.fbUser.LoadPicture(FriendInd);
									// Falls back to "FRIEND" when the first name is missing.
									string userFirstName = ServerUserManager.inst.fbUser.FirstName != null ? ServerUserManager.inst.fbUser.FirstName.ToUpper() : "FRIEND";
									Localization.setLocalizeText(trans, "Name", "#" + detail.rank + "  " + userFirstName.ToUpper(), 11);
									trans.Find("ButtonHeart").GetComponent<Button>().gameObject.SetActive(false);
									FriendInd.localPosition = new Vector3(0.0f, FriendInd.localPosition.y, FriendInd.localPosition.z);
								}

								// row is the position in the panel, not the rank, so crowns go to the
								// first three rows shown.
								if (row >= 1 && row <= 3) {
									FriendInd.Find("Sprite/crown").gameObject.SetActive(true);
									FriendInd.Find("Sprite/crown").GetComponent<tk2dSpriteAnimator>().Play("crown" + row);
								}
								else if (row > 3) {
									FriendInd.Find("Sprite/crown").gameObject.SetActive(false);
								}
								// Added for every rendered row, including rows whose button is
								// hidden, so the indexes stay in step with showingList.
								sendHertBtnList.Add(trans.Find("ButtonHeart").GetComponent<Button>());


								score.text = detail.score.ToString("N0", Localization.ci);
								score.Commit();

								++row;
								// The last filled row has no divider line below it.
								if (row > 6 || row > showingList.Count) {
									trans.Find("SectionLine").gameObject.SetActive(false);
								}
							}
						}

						// row is now one past the last filled row; the rows after it, up to 10,
						// are hidden.
						msgNo = row - 1;
						for (; row <= 10; ++row) {
							friendPanelObject.Find("FriendPanel" + row).gameObject.SetActive(false);
						}
					}
					#endregion

				}
				catch (Exception) {
				}
			}
			else {
				// Logged-out view. Row 1 shows only the player's own name and score, with no heart
				// button or crown.
				invitePanel.gameObject.SetActive(false);
				buttonConnect = friendPanelObject.Find("ConnectPanel/ButtonConnectContainer/ButtonConnect").GetComponent<ButtonWithReward>();

				Transform trans = friendPanelObject.Find("FriendPanel1");
				if(ServerUserManager.inst.fbUser == null) {
					Localization.setLocalizeText(trans, "Name", Localization.res.Me.ToUpper());
				}
                else {
					Localization.setLocalizeText(trans, "Name", ServerUserManager.inst.fbUser.FirstName != null ? ServerUserManager.inst.fbUser.FirstName.ToUpper() : "Me");
				}
				Transform FriendInd = trans.Find("FriendInd");
				FriendInd.localPosition = new Vector3(0.0f, FriendInd.localPosition.y, FriendInd.localPosition.z);
				trans.Find("ButtonHeart").gameObject.SetActive(false);
				trans.Find("FriendInd/Sprite/crown").gameObject.SetActive(false);
				tk2dTextMesh score = trans.Find("ScoreText").GetComponent<tk2dTextMesh>();
				if (SeasonalEventManager.GetInstance().IsUserInSeasonalEvent) {
					score.text = v2.SeasonalProgressManager.GetInstance().GetLevelHighScore(data.id).ToString("N0", Localization.ci);
				} else {
					score.text = UserInfoManager.UserInfo.GetLevelHighScore(data.id).ToString("N0", Localization.ci);
				}
				score.Commit();
				msgNo = 0;
				for (int row = 2; row <= 10; ++row) {
					friendPanelObject.Find("FriendPanel" + row).gameObject.SetActive(false);
				}
			}
			// Leftmost x the strip may scroll to, 180 units per row, with three rows fitting in
			// view. Example: 6 rows gives -540. With 3 rows it gives 0, so there is no scroll.
			// Fewer rows give a positive value, which is set to 10.
			bounder = (msgNo * -180) + 540;
			if (bounder > 0) {
				bounder = 10.0f;
			}
		}

		private Vector3 startTouchPosition;
		private float slidingForce = 0.0f, diffX = 0.0f;
		float bounder;
		float dragDelta;
		/// <summary>
		/// Moves the strip only when logged in. In Normal state it applies the fling force left by
		/// ProcessInput, or eases the strip back into range. The two other states glide to the
		/// start or to the player's row.
		/// </summary>
		void Update () {
			if(!ServerUserManager.inst.IsLoggedIn) return;
			if (movingState == MovingState.Normal) {
				if (slidingForce != 0) {
					// A fling that would pass 0 or the bound is cut to a tenth, so the strip
					// overshoots only a little.
					if ((slidingForce > 0 && friendPanelObject.localPosition.x + slidingForce > 0) 
						|| (slidingForce < 0 && friendPanelObject.localPosition.x + slidingForce < bounder)) {
						slidingForce *= 0.1f;
					}
					friendPanelObject.Translate(slidingForce, 0.0f, 0.0f);
					// The force decays each frame. At 60 fps it keeps about 0.83 of its value, and
					// it stops below 0.1.
					slidingForce *= 0.85f - Time.deltaTime;
					if (Mathf.Abs(slidingForce) < 0.1f) {
						slidingForce = 0;
					}
				}
				else if (!touch) {
					if (friendPanelObject.localPosition.x > 0) {
						// Out of range with no touch, the strip closes half the gap each frame,
						// aiming at 0 on the right or bounder-10 on the left.
						friendPanelObject.Translate((0 - friendPanelObject.localPosition.x)/2, 0.0f, 0.0f);
					}
					else if (friendPanelObject.localPosition.x < (bounder-10)) {
						friendPanelObject.Translate(((bounder-10) - friendPanelObject.localPosition.x)/2, 0.0f, 0.0f);
					}
				}
			}
			else {
				if(movingState == MovingState.GotoFirst) {
					if (friendPanelObject.localPosition.x + 10 < 0) {
						float mod = -friendPanelObject.localPosition.x;
						mod *= (Time.deltaTime * 10);
						friendPanelObject.Translate(mod, 0.0f, 0.0f);
					}
					else {
						movingState = MovingState.Normal;
					}
				}
				else if(movingState == MovingState.GotoMe) {
					int myIndex = showingList.FindIndex(m => { return m.me == true; });
					if (myIndex < 0) {
						movingState = MovingState.Normal;
					}
					else {
						// Rows are grouped in pages of three, and each earlier page adds one row
						// width to the target. Example: myIndex 4 is on page 1, so the target is
						// (4+1)*-180 = -900, then clamped to bounder.
						int pageNo = Convert.ToInt32(Math.Floor(myIndex / 3.0m));
						float myPos = (myIndex + pageNo) * -(180.0f);
						if (myPos < bounder) {
							myPos = bounder;
						} else if (myPos >= 180.0f) {
							myPos = -friendPanelObject.localPosition.x;
						}
						if (friendPanelObject.localPosition.x - 10 > myPos || friendPanelObject.localPosition.x + 10 < myPos) {
							float mod = (myPos - friendPanelObject.localPosition.x);
							mod *= (Time.deltaTime * 10);
							friendPanelObject.Translate(mod, 0.0f, 0.0f);
						}
						else {
							movingState = MovingState.Normal;
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns true when a button took the input; drag input returns false. The heart buttons
		/// are checked in order and the first hit handles the input.
		/// </summary>
		public bool ProcessInput(bool pressed, bool hold, bool released, Ray ray) {
			if (!IsLoggingIn) {
				if (buttonConnect != null) {
					if (buttonConnect.ProcessInput(pressed, hold, released, ray)) {
						IsLoggingIn = true;
						// The loader shows while the login and the friends' requests run.
						PopupManager.inst.SpawnPopup(POPUP_TYPE.CircleLoaderPopup);
						ServerUserManager.inst.LoadAllInitialServerUserData(LoginSuccess, LoginFail);
						return true;
					}
				}
				if (invitePanelButton != null) {
					if (invitePanelButton.ProcessInput(pressed, hold, released, ray)) {
						POPUP_TYPE popupType = POPUP_TYPE.InviteRewardPopup;
						// After a stored count of 3 or more, the plain invite popup replaces the
						// reward popup.
						if (PlayerPrefs.HasKey("InviteRewardPopupCount")) {
							int count = PlayerPrefs.GetInt("InviteRewardPopupCount");
							if (count >= 3)
								popupType = POPUP_TYPE.InvitePopup;
						}
						PopupManager.inst.SpawnSpecialPopup(popupType);
						return true;
					}
				}
				foreach (Button sendBtn in sendHertBtnList) {
					if (sendBtn.ProcessInput(pressed, hold, released, ray)) {
						// The button stays disabled while its request is pending. It is re-enabled
						// here when offline, after a successful send, or by
						// FailedConnectionCallback.
						sendBtn.disabled = true;
						currentSendHeartBtn = sendBtn;
						if(!NetworkChecker.inst.IsInternetReachable()) {
							PopupManager.inst.SpawnSpecialPopup(POPUP_TYPE.ErrorPopup);
							sendBtn.disabled = false;
							return true;
						}
						ServerUserManager.inst.CheckServerStatus(delegate (bool success, BackendResult result) {
							if(success) {
								// Finds the friend by the button's index, which matches
								// showingList because both lists were filled in the same order.
								ServerFriendRankDetail model = showingList[sendHertBtnList.IndexOf(sendBtn)];
								ServerUserManager.inst.MakeFacebookSendHeartRequest(model.facebookID, SendHeartSuccessCallback);
								sendBtn.disabled = false;
							} else {
								FailedConnectionCallback(result.Body);
							}
						});
						return true;
					}
				}
				// A release clears touch even when logged out, so Update can ease the strip back.
				if (released) {
					touch = false;
				}

				if (ServerUserManager.inst.IsLoggedIn) {
					if (pressed) {
						touch = true;
						startTouchPosition = ray.origin;
						// A new touch starts with no drag, so a tap does not fling.
						diffX = 0;
					}
					else if (hold) {
						// Drag steps are measured from the previous frame's point, since
						// startTouchPosition is updated after each move; past the ends they are
						// damped to a tenth.
						dragDelta = ray.origin.x - startTouchPosition.x;
						if ((dragDelta > 0 && friendPanelObject.localPosition.x + dragDelta > 0) || 
							(dragDelta < 0 && friendPanelObject.localPosition.x + dragDelta < bounder)) {
							dragDelta *= 0.1f;
						}
						friendPanelObject.Translate(dragDelta, 0.0f, 0.0f);
						// For up to 5 frames per touch, a small move under 10 units is replaced by
						// the previous speed. A short pause before release then still flings.
						if (Mathf.Abs(dragDelta) < 10 && dragStopCount < 5) {
							dragDelta = diffX;
							dragStopCount++;
						}
						diffX = dragDelta;
						startTouchPosition = ray.origin;
					}
					else if (released) {
						dragStopCount = 0;
						// Scales the last drag speed to the frame time. Example: diffX 20 at 60
						// fps gives a force of 20.
						slidingForce = diffX * Time.deltaTime * 60;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Runs again as its own callback when the not-installed friend list must be fetched first.
		/// If the current level is unlocked it fires LoginSuccessEvent and rebuilds the panel;
		/// otherwise it leaves the level for the level select.
		/// </summary>
		public void LoginSuccess(string param) {
			PopupManager.inst.DespawnCircleLoadingPopup();
			IsLoggingIn = false;
			// When the not-installed friend list is still missing, it is fetched first and this
			// method runs again as its callback, which sends the connect event once.
			if(ServerUserManager.inst.fbFriendNotInstallList == null) {
				ServerUserManager.inst.successEventCallBack = LoginSuccess;
				ServerUserManager.inst.failedEventCallBack = LoginFail;
				ServerUserManager.inst.GetFriendNotInstallApp();
				return;
			}
			sendFacebookConnectEvent();
			if(currentLevel <= UserInfoManager.UserInfo.GetLastUnlockedLevel()) {
				if(LoginSuccessEvent != null) {
					LoginSuccessEvent(string.Empty);
				}
				Start();
			}
			else {
				Main.inst.currentLevelData = null; // if level data exists the level info box appears to unlocked level. so I make it null.
				if (SceneManager.inst.currentSceneName.Contains("LevelSelect")) {
					if (SeasonalEventManager.GetInstance().IsUserInSeasonalEvent && SeasonalEventManager.GetInstance().HasMap) {
						SceneManager.inst.LoadSceneWithDifferentBackground (SeasonalEventManager.GetInstance ().CurrentSeasonalEvent.SceneName, SeasonalEventManager.GetInstance ().CurrentSeasonalEvent.BackgroundPrefab, false);
					}
					else {
						// Level-select scene names end in a map number. If the name does not
						// parse, currentCount stays 0 and the level select is loaded.
						int lastlevel = UserInfoManager.UserInfo.GetLastUnlockedLevel();
						int maxCount = LevelDataManager.GetCurrentLevelMap(lastlevel);
						int currentCount = 0;
						try {
							currentCount = int.Parse(SceneManager.inst.currentSceneName.Replace("LevelSelect", ""));
						}catch {
							// noop
						}
						
						// When this map already holds the last unlocked level, going back to the
						// previous scene is used instead of loading a new one.
						if (maxCount == currentCount) {
							SceneStateManager.SwitchToPreviousScene();
							PopupManager.inst.DespawnAllPopup();
						}
						else {
							SceneManager.inst.LoadScene("LevelSelect", true);
						}
					}
				}
				else {
					SceneManager.inst.LoadScene("LevelSelect", true);
				}
			}
		}

		public void LoginFail(string message) {
			PopupManager.inst.DespawnCircleLoadingPopup();
			IsLoggingIn = false;
			// A message containing "server" shows the server-down popup; other messages show the
			// error popup unless the maintenance check handles them.
			if (message.Contains ("server")) {
				PopupManager.inst.SpawnPopup(POPUP_TYPE.ServerDownPopup);
			} else if(!BackendPopupChecker.CheckForMaintenanceMode(message)) {
				PopupManager.inst.SpawnPopup(POPUP_TYPE.ErrorPopup);
			}
			
		}

		public void ReStartPopup() {
			Start ();
		}

		public void SendHeartSuccessCallback(string s) {
			// Unity's object check also treats a destroyed button as absent; a sent heart hides
			// its button by scaling it to zero.
			if (currentSendHeartBtn) {
				currentSendHeartBtn.transform.localScale = Vector3.zero;
				currentSendHeartBtn = null;
			}
		}

		public void InviteSuccessCallback(string s) {
			if (currentSendInviteBtn) {
				currentSendInviteBtn.transform.localScale = Vector3.zero;
				currentSendInviteBtn = null;
			}
		}

		/// <summary>
		/// Re-enables whichever request button is pending and clears the pending reference before
		/// the error popup.
		/// </summary>
		public void FailedConnectionCallback(string message) {
			if (currentSendInviteBtn != null) {
				currentSendInviteBtn.disabled = false;
				currentSendInviteBtn = null;
			}
			if (currentSendHeartBtn != null) {
				currentSendHeartBtn.disabled = false;
				currentSendHeartBtn = null;
			}
			if (invitePanelButton.disabled) {
				invitePanelButton.disabled = false;
			}
			if(!BackendPopupChecker.CheckForMaintenanceMode(message)) {
				PopupManager.inst.SpawnPopup(POPUP_TYPE.ErrorPopup, message);
			}
		}

		void sendFacebookConnectEvent() {
			JuiceCubesAnalytic.GetInstance().FacebookActivity (origin, true);
		}

		/// <summary>
		/// Sets the screen reported by sendFacebookConnectEvent after a successful login.
		/// </summary>
		public void setSpawnOrigin(JuiceCubesAnalytic.FromScreen fromScreen) {
			origin = fromScreen;
		}
	}
}
