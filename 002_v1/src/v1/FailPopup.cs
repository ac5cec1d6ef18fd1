/*
 * Builds and runs the summary popup shown when a level is failed. Start records the loss with the
 * daily event and analytics, places a crying mascot and a bottom panel (weekly progress in the
 * weekend event, friends for ordinary levels), wires the buttons, fills the score, title and
 * objective texts, and subscribes to ad events. The isQuit and isBoom flags set by Init are read
 * inside Start, so Init has to run first for them to count. ProcessInput sends a tap to retry,
 * quit/next, watch-video, then the friend panel. A rewarded video ends in onVideoComplete, which
 * grants gold, a ticket or a booster in the same order setupVideoRewardIcon uses to pick the
 * button's icon.
 */
namespace v1
{
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	using v2.ads;

	/// <summary> Fail popup class. </summary>
	public class FailPopup : BaseMediumPopup
	{
		/// <summary> The video reward text. </summary>
		[SerializeField]
		private tk2dTextMesh videoRewardText;

		/// <summary> The video reward icon. </summary>
		[SerializeField]
		private tk2dSpriteAnimator videoRewardIcon;

		/// <summary> The loading animation. </summary>
		[SerializeField]
		private tk2dSpriteAnimator loadingAnimation;

		/// <summary> Type of the node. </summary>
		private SubNodeType subNodeType = SubNodeType.FRIENDPANEL;

		/// <summary> The retry button. </summary>
		private Button buttonRetry;

		/// <summary> The quit button. </summary>
		private Button buttonQuit;

		/// <summary> The watch video button. </summary>
		private Button btnWatchVideo;

		/// <summary> The next level button. </summary>
		private Button buttonNext;

		/// <summary> The title text. </summary>
		private tk2dTextMesh titleText;

		/// <summary> Text describing the objective. </summary>
		private tk2dTextMesh objectiveText;

		/// <summary> The is quiting. </summary>
		private bool isQuit;

		/// <summary> The is boom. </summary>
		private bool isBoom;

		/// <summary> The friend panel. </summary>
		private FriendPanel friendPanel;

		/// <summary> The progress panel. </summary>
		private WeeklyProgressPanel progressPanel;

		/// <summary> The pressed button. </summary>
		private Button pressedButton;

		/// <summary> The objective text korean. </summary>
		private TextMesh objectiveTextKr;

		/// <summary> The objective text kr shadow. </summary>
		private TextMesh objectiveTextKrShadow;

		/// <summary> The fail text korean. </summary>
		private TextMesh failTextKr;

		/// <summary> The fail text kr shadow. </summary>
		private TextMesh failTextKrShadow;
		
		/// <summary>The fail text</summary>
		private tk2dTextMesh failText;

		/// <summary> The objective icon. </summary>
		private tk2dAnimatedSprite objIcon;

		/// <summary>The crying cube node</summary>
		[SerializeField]
		private Transform cryingCubeNode;

		/// <summary>The layout anim</summary>
		[SerializeField]
		private Animator layoutAnim;

		/// <summary>boolean to check if currently is pressing Watch Ad button (for spaming)</summary>
		private bool isPressVideoAdsAlready = false;

		/// <summary>Sets up the popup contents, panels, buttons and video ad callbacks.</summary>
		private void Start()
		{
			JCGenericEvents.Inst().EnterPopup("SummaryFailPopup");

			this.node = this.transform.Find("TransformNode");

			// Passing false ends a still-running daily event level as lost; the quit/next branch
			// of ProcessInput repeats this same check.
			if (DailyEventManager.GetInstance().IsPlayingLevel)
			{
				DailyEventManager.GetInstance().FinishCurrentLevel(false);
			}

			int levelId = 0;
			if (WeekendEventManager.GetInstance().IsUserInEvent)
			{
				// Start can run again through LoginSuccess and ReStartPopup, so the mascot is
				// instantiated only when the node has no child yet.
				if (this.cryingCubeNode.childCount == 0)
				{
					//getMascot
					Transform cryingFace = Instantiate<Transform>(WeekendEventThemeManager.inst.GetThemeCryingCube());
					cryingFace.SetParent(this.cryingCubeNode);
					// The chained assignment zeroes both rotation and position, so the mascot sits
					// at the node's origin at unit scale.
					cryingFace.localEulerAngles = cryingFace.localPosition = Vector3.zero;
					cryingFace.localScale = Vector3.one;
				}

				// In the weekend event the level id comes from the user's saved progress rather
				// than from the current level data.
				levelId = UserInfoManager.UserInfo.levelId;
				setupProgressPanel(levelId);
				PlayNextProgress();
			}
			else
			{
				if (this.cryingCubeNode.childCount == 0)
				{
					// Resolves to "CryingCube", or "CryingCube_Daily" while a daily event level is
					// being played, loaded from the Templates resource folder.
					string prefabName = "CryingCube";
					if (DailyEventManager.GetInstance().IsPlayingLevel)
					{
						prefabName += "_Daily";
					}

					Transform cryingFace = Resources.Load("Templates/" + prefabName, typeof(Transform)) as Transform;
					Transform newcryingface = Instantiate<Transform>(cryingFace);
					newcryingface.SetParent(this.cryingCubeNode);
					newcryingface.localEulerAngles = newcryingface.localPosition = Vector3.zero;
					newcryingface.localScale = Vector3.one;
				}

				levelId = Main.inst.currentLevelData.id;

				// A friend panel is built only for levels below the gate level that the daily
				// event has not marked lost, and in a seasonal event only when it has a map;
				// otherwise friendPanel stays null, which ProcessInput and ReStartPopup check for.
				if (levelId < UserInfo.GATE_LEVEL_ID && !DailyEventManager.GetInstance().LevelLost)
				{
					if (!SeasonalEventManager.GetInstance().IsUserInSeasonalEvent || SeasonalEventManager.GetInstance().HasMap)
					{
						setupFriendPanels();
					}
				}
			}

			// GameObject.Find returns null when no object has this name, so the scene must contain
			// it or this line throws.
			BoardManager boardManager = GameObject.Find("GameScreenElements").GetComponent<BoardManager>();

			// These helpers look up children under node, so node has to be assigned first.
			setupButtons();
			setupText(boardManager);
			// The fail event reports isQuit, so it reflects whatever Init set before Start.
			sendLevelFailEvent();

			this.toShow = true;
			
			SceneStateManager.ResetSceneState();
			SceneStateManager.SetCurrentSceneState(SceneStateManager.SceneStateType.FailPopupSummary);
			// Each call builds its own parameter dictionary; both read hasScoreMultiplier before
			// the end of Start clears it.
			JCGenericEvents.Inst().CustEvents.LevelPlay(Main.inst.currentLevelData.id, false, getParameterForFailLevelSweve(Main.inst.currentLevelData));
			JCGenericEvents.Inst().CustEvents.LevelPlayedWeeklyEvent(Main.inst.currentLevelData.name, false, getParameterForFailLevelSweve(Main.inst.currentLevelData));

			// These AdsManager events outlive the popup, so the matching removals in DespawnPopup
			// are required; removed first, so a Start run again subscribes once.
			AdsManager.OnVideoAvailability -= SetVideoButtons;
			AdsManager.OnVideoAvailability += SetVideoButtons;
			AdsManager.OnReceiveReward -= onVideoComplete;
			AdsManager.OnReceiveReward += onVideoComplete;

			if (this.layoutAnim != null)
			{
				// The video layout is used only when the "FailPopup" ad placement is ready and a
				// reward can be given. The sprite collider and reward visuals are first switched
				// off, then SetVideoButtons(true) switches them back on and hides the loading
				// animation.
				if (AdsManager.IsVideoAdReady("FailPopup") && this.checkIsRewardConditionIsAvaliable() && AdsManager.HasVideoAd)
				{
					this.layoutAnim.SetTrigger("VideoAds");
					this.btnWatchVideo.transform.Find("Anim/Sprite").GetComponent<Collider>().enabled = false;
					this.btnWatchVideo.transform.Find("Anim").gameObject.SetActive(true);
					this.btnWatchVideo.transform.Find("Anim").GetComponent<Animation>().Play("ScaleIN");
					videoRewardText.gameObject.SetActive(false);
					videoRewardIcon.gameObject.SetActive(false);
					this.SetVideoButtons(true);
				}
				else
				{
					this.btnWatchVideo.transform.Find("Anim").gameObject.SetActive(false);
					// Without a ready ad the button's content is hidden and the layout plays its
					// plain state.
					this.layoutAnim.SetTrigger("Normal");
				}
			}

			//Reset score multiplier on fail
			GameSceeneManager.hasScoreMultiplier = false;
		}

		/// <summary>
		/// Once started as a coroutine, hides the video button after 15 seconds.
		/// </summary>
		private IEnumerator DelayRemoveVideoButton()
		{
			yield return new WaitForSeconds(15);
			hideVideoRewardButton();
		}

		/// <summary>
		/// Called from Start and by AdsManager.OnVideoAvailability. True enables the button's
		/// collider, shows the reward icon and text, hides the loading animation and adds the
		/// button to btnList; false hides the whole video button.
		/// </summary>
		private void SetVideoButtons(bool hasVideoAds)
		{
			if (hasVideoAds)
			{
				videoRewardText.gameObject.SetActive(true);
				loadingAnimation.gameObject.SetActive(false);
				videoRewardIcon.gameObject.SetActive(true);
				this.btnWatchVideo.transform.Find("Anim/Sprite").GetComponent<Collider>().enabled = true;

				// The icon chosen here follows the same priority as the reward granted in
				// giveRewardBaseFromCondition.
				setupVideoRewardIcon();

				this.btnList.Add(this.btnWatchVideo);
			}
			else
			{
				this.hideVideoRewardButton();
			}
		}

		/// <summary>
		/// Stops the mascot's crying sound, brings back ambient audio and drops both ad
		/// subscriptions before the base despawn runs.
		/// </summary>
		public override void DespawnPopup()
		{
			AudioManager.inst.StopEnvironmentSound("mascot_crying");
			AudioManager.inst.ResumeAmbient();
			AdsManager.OnVideoAvailability -= SetVideoButtons;
			AdsManager.OnReceiveReward -= onVideoComplete;

			base.DespawnPopup();
		}

		/// <summary>
		/// Builds the parameters for the two level-play events. Any constraint other than MOVE is
		/// reported as "TIME", isRestart is always false here, and chainLink is added only when the
		/// combination string has content.
		/// </summary>
		private Dictionary<string, object> getParameterForFailLevelSweve(LevelData levelData)
		{
			Dictionary<string, object> param = new Dictionary<string, object>();
			param.Add("percentComplete", GameSceeneManager.inst.GetMPC());
			param.Add("userScore", GameSceeneManager.Score);
			param.Add("isScoreMultiply", GameSceeneManager.hasScoreMultiplier);
			param.Add("constraintType", levelData.constraint == LevelData.CONSTRAINT.MOVE ? "MOVE" : "TIME");
			param.Add("isQuit", this.isQuit);
			param.Add("isRestart", false);
			param.Add("constraintUsed", GameSceeneManager.inst.getContstraintUsed());
			string combination = GameSceeneManager.inst.GetCombinationString();
			if (!string.IsNullOrEmpty(combination))
			{
				param.Add("chainLink", combination);
			}
			
			return param;
		}

		/// <summary> Setups the buttons. </summary>
		private void setupButtons()
		{
			// Transform.Find returns null for a missing child, so each of these names must exist
			// under node or the lookup throws.
			this.buttonNext = this.node.Find("ButtonNext").gameObject.GetComponent<Button>();
			this.buttonRetry = this.node.Find("ButtonRetry").gameObject.GetComponent<Button>();
			this.buttonQuit = this.node.Find("ButtonQuit").gameObject.GetComponent<Button>();
			this.btnWatchVideo = this.node.Find("ButtonVideoAds").gameObject.GetComponent<Button>();
			this.setWatchAdsButton();

			// An ordinary level, or a daily level not marked lost, puts Quit and Retry in btnList;
			// the weekend event or a lost daily level puts only Next there.
			if (!WeekendEventManager.GetInstance().IsUserInEvent && !DailyEventManager.GetInstance().LevelLost)
			{
				this.btnList.Add(this.buttonQuit);
				this.btnList.Add(this.buttonRetry);
			}
			else
			{
				this.btnList.Add(this.buttonNext);
			}
		}

		private void setWatchAdsButton()
		{
			// Both captions of the video button are localized and upper-cased before the layout
			// below measures their widths.
			Localization.setLocalizeText(this.node.Find("ButtonVideoAds/Anim"), "Text_Watch", Localization.res.WatchAds_watch.ToUpper());
			Localization.setLocalizeText(this.node.Find("ButtonVideoAds/Anim"), "Text_For", Localization.res.WatchAds_for.ToUpper());

			// Outside Korean the button is laid out right to left from the icon. With the icon at
			// x 0 and 40 wide and Text_For 60 wide, Text_For goes to 0-30-20 = -50; a 30-wide
			// videoicon goes to -50-15-30-10 = -105; an 80-wide Text_Watch goes to -105-40-15-10 =
			// -170. Korean keeps the prefab's positions.
			if (!Localization.code.Equals("ko"))
			{
				Vector3 startPos = this.node.Find("ButtonVideoAds/Anim/icon").localPosition;

				//Replacing textfor
				float Size = this.node.Find("ButtonVideoAds/Anim/icon").GetComponent<tk2dSprite>().GetBounds().size.x;
				string text_for = this.node.Find("ButtonVideoAds/Anim/Text_For").GetComponent<tk2dTextMesh>().text;
				float length_textfor = this.node.Find("ButtonVideoAds/Anim/Text_For").GetComponent<tk2dTextMesh>().GetEstimatedMeshBoundsForString(text_for).size.x;
				this.node.Find("ButtonVideoAds/Anim/Text_For").localPosition = new Vector3(startPos.x - length_textfor / 2 - Size / 2, startPos.y, startPos.z);

				//Replacing videopos;
				float textPos = this.node.Find("ButtonVideoAds/Anim/Text_For").localPosition.x;
				float videoiconSize = this.node.Find("ButtonVideoAds/Anim/videoicon").GetComponent<tk2dSprite>().GetBounds().size.x;
				this.node.Find("ButtonVideoAds/Anim/videoicon").localPosition = new Vector3(textPos - videoiconSize / 2 - length_textfor / 2 - 10, startPos.y, startPos.z);
				//Replacing Textwath

				float videoIconPos = this.node.Find("ButtonVideoAds/Anim/videoicon").localPosition.x;
				string watchStr = this.node.Find("ButtonVideoAds/Anim/Text_Watch").GetComponent<tk2dTextMesh>().text;
				float length_Watch = this.node.Find("ButtonVideoAds/Anim/Text_Watch").GetComponent<tk2dTextMesh>().GetEstimatedMeshBoundsForString(watchStr).size.x;
				this.node.Find("ButtonVideoAds/Anim/Text_Watch").localPosition = new Vector3(videoIconPos - length_Watch / 2 - videoiconSize / 2 - 10, startPos.y, startPos.z);
			}
		}

		/// <summary> Play the next progress animation. </summary>
		private void PlayNextProgress()
		{
			// progressPanel is assigned only in setupProgressPanel, so this works only on the
			// weekend event path.
			this.progressPanel.PlayNext();
		}

		/// <summary> Setups the friend panels. </summary>
		private void setupFriendPanels()
		{
			// subNode is shared with the weekly progress panel; whichever setup runs first creates
			// it, and later runs reuse it.
			this.subNodeType = SubNodeType.FRIENDPANEL;
			Transform botNode = this.transform.Find("BotNode");
			if (this.subNode == null)
			{
				Transform friendPanel = Resources.Load("Templates/FriendPanelPrefab", typeof(Transform)) as Transform;
				this.subNode = Instantiate<Transform>(friendPanel);
				this.subNode.parent = botNode;
				// The panel is parented under BotNode and starts 1200 units below it.
				this.subNode.localPosition = new Vector3(0, -1200, 0);
				this.subNode.localEulerAngles = Vector3.zero;
				this.subNode.localScale = Vector3.one;
			}

			this.friendPanel = subNode.GetComponent<FriendPanel>();
			// A successful login runs Start again, rebuilding the texts, buttons and ad state.
			this.friendPanel.LoginSuccessEvent = LoginSuccess;
			friendPanel.setSpawnOrigin(JuiceCubesAnalytic.FromScreen.LevelBrief);
		}

		/// <summary> Setups the progress panel. </summary>
		private void setupProgressPanel(int levelId)
		{
			this.subNodeType = SubNodeType.WEEKLYPROGRESS;
			Transform botNode = this.transform.Find("BotNode");
			if (this.subNode == null)
			{
				this.subNode = Instantiate<Transform>(WeekendEventThemeManager.inst.GetThemeProgressPanel());
				this.subNode.parent = botNode;
				this.subNode.localPosition = new Vector3(0, -1200, 0);
				this.subNode.localEulerAngles = Vector3.zero;
				this.subNode.localScale = Vector3.one;
			}

			this.progressPanel = subNode.GetComponent<WeeklyProgressPanel>();
			// This prepares the bar for the level; the animation itself runs when PlayNextProgress
			// calls PlayNext.
			this.progressPanel.SetProgressAnimation(levelId, false);
		}

		/// <summary> Setups the text. </summary>
		/// <param name="boardManager"> Manager for board. </param>
		private void setupText(BoardManager boardManager)
		{
			this.setupCurrentScoreText();
			this.setupTitleText();
			this.setupObjectiveText(boardManager);
		}

		/// <summary> Setups the fail texts. </summary>
		private void setupFailText()
		{
			Localization.setLocalizeText(this.node, "Text1", Localization.res.YouFailed.ToUpper());
		}

		/// <summary> Setups the current score text. </summary>
		private void setupCurrentScoreText()
		{
			tk2dTextMesh text = this.node.Find("ScoreText").GetComponent<tk2dTextMesh>();
			// "N0" gives group separators and no decimals in the localization culture, for example
			// 1234567 becomes 1,234,567 in a culture that groups with commas.
			text.text = GameSceeneManager.Score.ToString("N0", Localization.ci);
			text.Commit();
		}

		/// <summary> Setups the title text. </summary>
		private void setupTitleText()
		{
			// The level id is chosen the same way as in Start.
			int id = 0;
			if (WeekendEventManager.GetInstance().IsUserInEvent)
			{
				id = UserInfoManager.UserInfo.levelId;
			}
			else
			{
				id = Main.inst.currentLevelData.id;
			}

			// A level below GATE_LEVEL_ID shows as "LEVEL 12" for id 12; ids at or above it show
			// the gate level text.
			if (id < UserInfo.GATE_LEVEL_ID)
			{
				Localization.setLocalizeText(this.node, "Title", Localization.res.Level.ToUpper() + " " + id);
			}
			else
			{
				Localization.setLocalizeText(this.node, "Title", Localization.res.GateLevel.ToUpper());
			}
		}

		/// <summary> Setups the objective text. </summary>
		/// <param name="boardManager"> Manager for board. </param>
		private void setupObjectiveText(BoardManager boardManager)
		{
			// Priority is quit, then more than two board resets (shuffle message), then the
			// objective. For objectives with a score target, reaching scoreTarget[0] blames the
			// objective itself; otherwise a score message is chosen by constraint. With a target
			// of 5000 on DestroyGel, 6000 points gives FailSand and 4000 under MOVE gives
			// FailMoveScore.
			string objectiveMessage = string.Empty;
			this.objectiveText = this.node.Find("Text2").gameObject.GetComponent<tk2dTextMesh>();
			
			this.objectiveTextKr = this.node.Find("Text2_kr").gameObject.GetComponent<TextMesh>();
			this.objectiveTextKrShadow = this.node.Find("Text2_kr/shadow").gameObject.GetComponent<TextMesh>();

			this.objIcon = this.node.Find("Objective").GetComponent<tk2dAnimatedSprite>();

			// A quit has no objective to show, so the icon's renderer is switched off.
			if (this.isQuit)
			{
				objectiveMessage = Localization.res.FailQuit.ToUpper();
				objIcon.GetComponent<Renderer>().enabled = false;
			}
			else
			{
				LevelData levelData = Main.inst.currentLevelData;
				// The shuffle message leaves the objective icon as the prefab set it.
				if (boardManager.resetBoardCount > 2)
				{
					objectiveMessage = Localization.res.FailShuffle.ToUpper();
				}
				else
				{
					switch (levelData.objective)
					{
						case LevelData.OBJECTIVE.DestroyGel:
							if (GameSceeneManager.Score >= Main.inst.currentLevelData.scoreTarget[0])
							{
								objectiveMessage = Localization.res.FailSand.ToUpper();
							}
							else
							{
								if (levelData.constraint == LevelData.CONSTRAINT.MOVE)
								{
									objectiveMessage = Localization.res.FailMoveScore.ToUpper();
								}
								else
								{
									objectiveMessage = Localization.res.FailTimeScore.ToUpper();
								}
							}
					
							objIcon.Play("sand");
							break;

						case LevelData.OBJECTIVE.DropToBottom:
							if (GameSceeneManager.Score >= Main.inst.currentLevelData.scoreTarget[0])
							{
								objectiveMessage = Localization.res.FailBringDown.ToUpper();
							}
							else
							{
								if (levelData.constraint == LevelData.CONSTRAINT.MOVE)
								{
									objectiveMessage = Localization.res.FailMoveScore.ToUpper();
								}
								else
								{
									objectiveMessage = Localization.res.FailTimeScore.ToUpper();
								}
							}
					
							// The icon animation is named after the level's first target type.
							objIcon.Play(Main.inst.currentLevelData.targetType[0].ToString());
							break;

						case LevelData.OBJECTIVE.DestroyCube:
							if (GameSceeneManager.Score >= Main.inst.currentLevelData.scoreTarget[0])
							{
								objectiveMessage = Localization.res.FailOrder.ToUpper();
							}
							else
							{
								if (levelData.constraint == LevelData.CONSTRAINT.MOVE)
								{
									objectiveMessage = Localization.res.FailMoveScore.ToUpper();
								}
								else
								{
									objectiveMessage = Localization.res.FailTimeScore.ToUpper();
								}
							}
					
							objIcon.Play(Main.inst.currentLevelData.targetType[0].ToString());

							break;

						// ReachScore never compares the score; a bomb ending (isBoom) takes
						// precedence over the constraint message, and the icon is hidden.
						case LevelData.OBJECTIVE.ReachScore:
							if (levelData.constraint == LevelData.CONSTRAINT.MOVE)
							{
								if (this.isBoom)
								{
									objectiveMessage = Localization.res.FailBombDetail.ToUpper();
								}
								else
								{
									objectiveMessage = Localization.res.FailMoveScore.ToUpper();
								}
							}
							else
							{
								if (this.isBoom)
								{
									objectiveMessage = Localization.res.FailBombDetail.ToUpper();
								}
								else
								{
									objectiveMessage = Localization.res.FailTimeScore.ToUpper();
								}
							}
					
							objIcon.GetComponent<Renderer>().enabled = false;
							break;

						case LevelData.OBJECTIVE.ChainLink:
							// The chain link and boss icons come from sprite names held by
							// GameSceeneManager rather than from the level's target types.
							objIcon.Play(GameSceeneManager.ChainLinkObjectiveSprite);
							if (GameSceeneManager.Score >= Main.inst.currentLevelData.scoreTarget[0])
							{
								objectiveMessage = Localization.res.FailChainLink.ToUpper();
							}
							else
							{
								if (levelData.constraint == LevelData.CONSTRAINT.MOVE)
								{
									objectiveMessage = Localization.res.FailMoveScore.ToUpper();
								}
								else
								{
									objectiveMessage = Localization.res.FailTimeScore.ToUpper();
								}
							}
							break;

						case LevelData.OBJECTIVE.DefeatBoss:
							objIcon.Play(GameSceeneManager.BossObjectiveSprite);
							if (GameSceeneManager.Score >= Main.inst.currentLevelData.scoreTarget[0])
							{
								objectiveMessage = Localization.res.FailBoss.ToUpper();
							}
							else
							{
								if (levelData.constraint == LevelData.CONSTRAINT.MOVE)
								{
									objectiveMessage = Localization.res.FailMoveScore.ToUpper();
								}
								else
								{
									objectiveMessage = Localization.res.FailTimeScore.ToUpper();
								}
							}
							break;
					}
				}
			}

			// An objective outside these cases leaves the message as it was initialised.
			Localization.setLocalizeText(this.node, "Text2", objectiveMessage);
		}

		/// <summary> Initialises this object. </summary>
		/// <param name="param"> The parameter.</param>
		public override void Init(string param)
		{
			// param must not be null, since Equals is called on it; any value other than "Quit" or
			// "Boom" leaves both flags false.
			base.Init(param);

			if (param.Equals("Quit"))
			{
				this.isQuit = true;
			}
			else if (param.Equals("Boom"))
			{
				this.isBoom = true;
			}
		}

		/// <summary> Process the input described by pressed.</summary>
		/// <param name="pressed"> true to pressed.</param>
		/// <param name="hold">	   true to hold.</param>
		/// <param name="released">true to released.</param>
		/// <param name="ray">	   The ray.</param>
		/// <returns>true if it succeeds, false if it fails.</returns>
		public override bool ProcessInput(bool pressed, bool hold, bool released, Ray ray)
		{
			if (this.toDestroy)
			{
				return false;
			}

			// Once a navigation button has been pressed, pressedButton stays set and every later
			// input is refused.
			if (this.pressedButton != null)
			{
				return false;
			}

			// Input is held back while the friend panel is logging in.
			if (this.subNodeType == SubNodeType.FRIENDPANEL && this.friendPanel && this.friendPanel.IsLoggingIn)
			{
				return false;
			}

			if (this.buttonRetry != null)
			{
				if (this.buttonRetry.ProcessInput(pressed, hold, released, ray))
				{
					// In a seasonal event without a map, Retry plays the furthest level instead of
					// the normal retry flow.
					if (SeasonalEventManager.GetInstance().IsUserInSeasonalEvent && !SeasonalEventManager.GetInstance().HasMap)
					{
						SeasonalEventManager.GetInstance().PlayFurthestLevel();
						return true;
					}

					int currentTicket = UserInfoManager.UserInfo.Ticket;
					// The ticket count is refreshed before it is tested.
					UserInfoManager.UserInfo.UpdateTicket();
					SceneStateManager.IsLoading = false;
					// With a ticket the popup is despawned, an instant-retry brief is opened and
					// the retry is counted; without one a NoTicketPopup opens over this popup.
					// processReplayLevel runs in both cases.
					if (UserInfoManager.UserInfo.Ticket > 0)
					{
						this.pressedButton = this.buttonRetry;
						PopupManager.inst.DespawnPopup(this, false, false);
						PopupManager.inst.SpawnPopup(POPUP_TYPE.BriefPopup, "RetryInstant");
						ProcessIncreaseRetryCount();
					}
					else
					{
						PopupManager.inst.SpawnPopup(POPUP_TYPE.NoTicketPopup, "GameScene");
					}

					GameSceeneManager.inst.processReplayLevel();
					return true;
				}
			}

			// Quit and Next share one branch; because || short-circuits, Next does not see the
			// input when Quit already reported a press.
			if ((this.buttonQuit != null && this.buttonQuit.ProcessInput(pressed, hold, released, ray)) || (this.buttonNext != null && this.buttonNext.ProcessInput(pressed, hold, released, ray)))
			{
				SceneStateManager.IsLoading = false;
				this.pressedButton = this.buttonQuit;

				// The weekend event leaves the scene change to WeeklyQuitCoroutine, which is why
				// the final else-if loads LevelSelect only outside that event.
				if (WeekendEventManager.GetInstance().IsUserInEvent)
				{
					this.StartCoroutine(this.WeeklyQuitCoroutine());
				}
				if (DailyEventManager.GetInstance().IsPlayingLevel)
				{
					DailyEventManager.GetInstance().FinishCurrentLevel(false);
				}

				if (SeasonalEventManager.GetInstance().IsUserInSeasonalEvent && SeasonalEventManager.GetInstance().HasMap)
				{
					// A seasonal event with a map reloads its own scene while its cached state
					// says it is active, and falls back to LevelSelect otherwise.
					if (SeasonalEventManager.GetInstance().CheckCachIsSeasonEventActive)
					{
						SceneManager.inst.LoadSceneWithDifferentBackground(SeasonalEventManager.GetInstance().CurrentSeasonalEvent.SceneName, SeasonalEventManager.GetInstance().CurrentSeasonalEvent.BackgroundPrefab, false, false);
					}
					else
					{
						SceneManager.inst.LoadScene("LevelSelect", true, true);
					}
				}
				else if (!WeekendEventManager.GetInstance().IsUserInEvent)
				{
					SceneManager.inst.LoadScene("LevelSelect", true, true);
				}

				return true;
			}

			// The button processes the input before the flag is checked. The flag holds until the
			// ad has answered, earned or not.
			if (this.btnWatchVideo != null && this.btnWatchVideo.ProcessInput(pressed, hold, released, ray) && !this.isPressVideoAdsAlready)
			{
				// onVideoComplete also clears this flag when the reward event arrives.
				this.isPressVideoAdsAlready = true;
				AdsManager.ShowVideoAds("FailPopup", (earned, rewardData) => { this.isPressVideoAdsAlready = false; });
				return true;
			}

			// Input that no button took goes to the friend panel, if one was built.
			if (this.subNodeType == SubNodeType.FRIENDPANEL && this.friendPanel != null)
			{
				return this.friendPanel.ProcessInput(pressed, hold, released, ray);
			}

			return false;
		}

		/// <summary>
		/// Reads the next animation's length before starting it, disables the three buttons, waits
		/// that long, then despawns and opens the weekend popup. Closing it either way leaves the
		/// event for LevelSelect; its unlock button starts the event.
		/// </summary>
		private IEnumerator WeeklyQuitCoroutine()
		{
			float animtime = this.progressPanel.GetNextAnimationLength();
			this.PlayNextProgress();
			this.buttonNext.disabled = true;
			this.buttonQuit.disabled = true;
			this.btnWatchVideo.disabled = true;

			yield return new WaitForSeconds(animtime);

			this.DespawnPopup();

			var popup = WeekendEventManager.GetInstance().ShowWeekendPopup();
			popup.SetupCallbackForCloseEvent(() =>
			{
				this.ExitWeeklyEvent();
			});

			popup.SetupCloseButtonCallback(() =>
			{
				this.ExitWeeklyEvent();
				return true;
			});

			popup.SetupCallbackForUnlockButton(() =>
			{
				WeekendEventManager.GetInstance().StartEvent();
				return true;
			});
		}

		private void ExitWeeklyEvent()
		{
			// The scene load is requested before the event is exited.
			SceneManager.inst.LoadScene("LevelSelect", true, true);
			WeekendEventManager.GetInstance().ExitEvent();
		}

		/// <summary> Query if scene state changed and process it. </summary>
		protected override void CheckSceneStateMessage()
		{
			// Called every frame from Update and reads only messages addressed to the fail popup.
			List<MessageData> messageList = SceneStateManager.GetMessageDataListForThisDestination(SceneStateManager.DestinationType.FailPopup);
			if (messageList != null && messageList.Count > 0)
			{
				foreach (MessageData msgData in messageList)
				{
					// Only the back key's Close messages act here; all others are dropped when
					// the list is cleared below.
					if (msgData.EventType == (int)SceneStateManager.SceneEvent.Close)
					{
						// Unlike the quit button, this path does not check whether the seasonal
						// event is still active before loading its scene.
						if (WeekendEventManager.GetInstance().IsUserInEvent)
						{
							WeekendEventManager.GetInstance().ExitEvent();
						}
						if (SeasonalEventManager.GetInstance().IsUserInSeasonalEvent && SeasonalEventManager.GetInstance().HasMap)
						{
							SceneManager.inst.LoadSceneWithDifferentBackground(SeasonalEventManager.GetInstance().CurrentSeasonalEvent.SceneName, SeasonalEventManager.GetInstance().CurrentSeasonalEvent.BackgroundPrefab, false, false);
						}
						else
						{
							SceneManager.inst.LoadScene("LevelSelect", true, true);
						}
					}
				}

				// Clearing the destination makes each batch of messages act only once.
				SceneStateManager.ClearMessageDataFromDestination(SceneStateManager.DestinationType.FailPopup);
			}
		}

		/// <summary> Sends a level fail event. </summary>
		private void sendLevelFailEvent()
		{
			// Reports the completion value, score, constraint used, gold spent this level and the
			// quit flag.
			JuiceCubesAnalytic.GetInstance().LevelFail(GameSceeneManager.inst.GetMPC(), GameSceeneManager.Score, GameSceeneManager.inst.getContstraintUsed(), GameSceeneManager.inst.getGoldUsedInThisLevel(), isQuit);
		}

		/// <summary> Login success.</summary>
		/// <param name="param"> The parameter.</param>
		public void LoginSuccess(string param)
		{
			// Re-running Start is harmless for the mascot and panel, which are built only once,
			// and for the ad events, which are removed before being added.
			this.Start();
		}

		/// <summary> Login fail.</summary>
		/// <param name="message"> A message describing the login fail.</param>
		public void LoginFail(string message)
		{
			PopupManager.inst.SpawnPopup(POPUP_TYPE.ErrorPopup, message);
		}

		/// <summary> Process the restart popup.</summary>
		public override void ReStartPopup()
		{
			// Start runs first so that friendPanel is current before it is restarted.
			this.Start();
			if (this.subNodeType == SubNodeType.FRIENDPANEL && this.friendPanel != null)
			{
				this.friendPanel.ReStartPopup();
			}
		}

		/// <summary> Updates this object frame by frame.</summary>
		public override void Update()
		{
			base.Update();
			
			this.CheckSceneStateMessage();

			if (Input.GetKey(KeyCode.T))
			{
				hideVideoRewardButton();
			}
		}

		/// <summary> Process that click retry button. </summary>
		public static void ProcessIncreaseRetryCount()
		{
			// Counts a retry only at the user's furthest level. On a chapter border level that
			// needs a passport, the check is whether the level id formed by adding GATE_LEVEL_ID
			// to the chapter number is unlocked; otherwise it is whether levelId + 1 is unlocked.
			// For levelId 20 with level 21 locked, the retry is counted.
			BorderLevel borderLevel = LevelDataManager.GetChapterBorder(UserInfoManager.UserInfo.levelId);
			int chapterNo = LevelDataManager.GetCurrentChapterNo(UserInfoManager.UserInfo.levelId) + UserInfo.GATE_LEVEL_ID;
			if (borderLevel.level == UserInfoManager.UserInfo.levelId && borderLevel.passportNeeded)
			{
				if (!UserInfoManager.UserInfo.GetLevelUnlocked(chapterNo))
				{
					JCGenericEvents.Inst().IncreaseUserFurthestLevelRetry();
				}
			}
			else if (!UserInfoManager.UserInfo.GetLevelUnlocked(UserInfoManager.UserInfo.levelId + 1))
			{
				JCGenericEvents.Inst().IncreaseUserFurthestLevelRetry();
			}
		}
		
		/// <summary> Change objective sprite. </summary>
		public bool ChangeObjectiveSprite(string spriteName)
		{
			// Returns false until Start has assigned node; Start sets objIcon in the same pass.
			if (this.node == null)
			{
				return false;
			}
			
			this.objIcon.Play(spriteName);
			return true;
		}

		/// <summary>
		/// Handler for AdsManager.OnReceiveReward; it clears the press flag for any reward type,
		/// but only "CompensationPack" grants a reward and hides the button.
		/// </summary>
		private void onVideoComplete(string rewardType)
		{
			Debug.LogWarning("SummaryFailPopup.onVideoComplete");
			this.isPressVideoAdsAlready = false;

			switch (rewardType)
			{
				case "CompensationPack":
					this.giveRewardBaseFromCondition();
					this.hideVideoRewardButton();
					break;
			}
		}

		/// <summary>
		/// hiding video reward button
		/// </summary>
		private void hideVideoRewardButton()
		{
			this.layoutAnim.SetTrigger("ResetToNormal");
			this.btnWatchVideo.transform.Find("Anim").GetComponent<Animation>().Play("ScaleOUT");
			this.btnWatchVideo.transform.Find("Anim").gameObject.SetActive(false);
		}

		/// <summary>
		/// setupVideoRewardIcon
		/// </summary>
		private void setupVideoRewardIcon()
		{
			// Priority is zero gold (2 gold), then zero tickets (1 heart), then the booster when
			// it is unlocked; if none applies, the icon and text keep their prefab values.
			if (UserInfoManager.UserInfo.gold == 0)
			{
				videoRewardIcon.Play("Gold");
				videoRewardText.text = "2";
			}
			else if (UserInfoManager.UserInfo.Ticket == 0)
			{
				videoRewardIcon.Play("Heart");
				videoRewardText.text = "1";
			}
			else if (this.checkIsRewardConditionIsAvaliable())
			{
				videoRewardIcon.Play("RemoveOneFruit");
				videoRewardText.text = "1";
			}
		}

		private void giveRewardBaseFromCondition()
		{
			Debug.LogWarning("SummaryFailPopup.giveRewardBaseFromCondition");
			// The item popup is spawned before the branch, and each branch fills it with what was
			// granted.
			GenericMessagePopup_GetItems popup = PopupManager.inst.SpawnPopup(POPUP_TYPE.GenericMessagePopup_GetItems, string.Empty) as GenericMessagePopup_GetItems;
			if (UserInfoManager.UserInfo.gold == 0)
			{
				Debug.LogWarning("SummaryFailPopup.giveRewardBaseFromCondition Add Gold");
				// The 2 gold is added to the local wallet and also requested from the server.
				MainLoader.Instance.Wallet.AddGold(2, Wallet.GoldChangeReason.GoldStore);
				v2.PlayerItemsManager.GetInstance().ServerRequestRewardGold(2, "VideoRewardGold");
				popup.SetupReward(new string[] { "Gold" }, new int[] { 2 });
			}
			else if (UserInfoManager.UserInfo.Ticket == 0)
			{
				Debug.LogWarning("SummaryFailPopup.giveRewardBaseFromCondition Add Heart");
				UserInfoManager.UserInfo.AddTicket(1);
				popup.SetupReward(new string[] { "Heart" }, new int[] { 1 });
			}
			else if (this.checkIsRewardConditionIsAvaliable())
			{
				Debug.LogWarning("SummaryFailPopup.giveRewardBaseFromCondition Add Booster");
				ServerUserManager.inst.giftManager.AddGift(BoosterData.BoosterDict[BoosterTypeDef.RemoveOneFruit], null, 1);
				popup.SetupReward(new string[] { "RemoveOneFruit" }, new int[] { 1 });
			}
		}

		private bool checkIsRewardConditionIsAvaliable()
		{
			Booster booster = BoosterManager.inst.GetBooster(BoosterTypeDef.RemoveOneFruit);
			// Strictly less: with AvailableAfterLevel 10, a last unlocked level of 11 gives true
			// and 10 gives false.
			bool isUnlockLevelBooster = booster.AvailableAfterLevel < UserInfoManager.UserInfo.GetLastUnlockedLevel(true, false);
			// Zero gold or zero tickets always allows a reward; past this point both are non-zero,
			// so the result depends only on the booster being unlocked.
			if (UserInfoManager.UserInfo.gold == 0 || UserInfoManager.UserInfo.Ticket == 0)
			{
				return true;
			}
			return UserInfoManager.UserInfo.gold != 0 && UserInfoManager.UserInfo.Ticket != 0 && isUnlockLevelBooster;
		}

		/// <summary>Values that represent SubNodeType. </summary>
		private enum SubNodeType
		{
			/// <summary> An enum constant representing the friend panel option. </summary>
			FRIENDPANEL,

			/// <summary> An enum constant representing the progress option. </summary>
			WEEKLYPROGRESS
		}
	}
}
