using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

using UnityEngine;
using v2;
using v2.ads;

namespace v1
{
	public class GameSceeneManager : BaseScene
	{
		public const int GAMESCENEMANAGER_QUIT = 0;

		public static string ChainLinkObjectiveSprite = "Chain";
		public static string BossObjectiveSprite = "BossTile";

		public static GUIManager mGUIManager;
		public static BoardManager boardManager;
		private bool GUIShowing;
		
		public float FinalDelay;
		public float EndGameDelay;
		public int RetryNumber;

		//
		// Singleton instance
		//
		public static GameSceeneManager inst;

		public static bool OnTutorial = false;

		public GameSceeneManager()
		{
			inst = this;
		}

		//
		// current score 
		//
		public static int Score {
			get {
				return boardManager.Score;
			}
		}
		//
		// current high score 
		//
		public static int CurrentHiScore { get; private set; }
		//
		// game targets 
		//
		public static List<int> GameTarget {
			get {
				return boardManager.GameTarget;
			}
		}
		//
		// jelly count 
		//
		public static int JellyCount {
			get {
				return boardManager.JellyCount;
			}
		}

		public static int JellyMaxCount {
			get {
				return boardManager.JellyMaxCount;
			}
		}

		//
		// remaining moves or time
		//
		public static float GameConstraint {
			get {
				return boardManager.GameConstraint;
			}
		}

		public List<MessageData> MessageList { get; set; }

		//
		// level data
		//
		public LevelData CurrentLevelData { get; private set; }

		public string LevelName { get; private set; }

		//
		// whether the game is running
		//
		public static bool IsRunning { get; private set; }

		//
		// Start the game scene
		//
		public override void Start()
		{
			base.Start();

			Transform bgT;
			if (SeasonalEventManager.GetInstance().IsUserInSeasonalEvent) {
				bgT = (Transform)Resources.Load ("GameScreenBg/BackgroundSeasonal", typeof(Transform));
			} else if (WeekendEventManager.GetInstance().IsUserInEvent) {
				bgT = WeekendEventThemeManager.inst.GetThemeBackground();
			} else if (DailyEventManager.GetInstance().IsPlayingLevel) {
				bgT = (Transform)Resources.Load ("GameScreenBg/BackgroundDaily", typeof(Transform));
			} else {
				bgT = (Transform)Resources.Load ("GameScreenBg/" + Main.inst.currentLevelData.backgroundName, typeof(Transform));
			}
			Vector3 bgPosition = new Vector3 (Screen.width / 2 / Main.APP_SCALE, Screen.height / 2 / Main.APP_SCALE, 900);

			Transform bgTrans = (Transform)Transform.Instantiate (bgT);
			bgTrans.GetComponent<ExpandBG>().UpdateLayout(5);
			bgTrans.transform.parent = transform;

			bgTrans.GetComponent<MeshRenderer>().sortingLayerName = "BG";

			SceneStateManager.SetCurrentSceneState(SceneStateManager.SceneStateType.GamePlayScene);

			
			Input.ResetInputAxes();
			Input.multiTouchEnabled = false;
			Input.ResetInputAxes();


			JuiceCubesAnalytic.GetInstance().EnterLevel(Main.inst.currentLevelData.id);
		
			attachSwrveEventHandler ();

			mGUIManager.PurchaseAdditionalConstraint += HandleIncreaseConstraints;
			boardManager.AddMoreContraints += HandleIncreaseConstraints;
			MainLoader.Instance.Wallet.Register(WalletCallback);

			RetryNumber = 0;
			if (AdsManager.IsVideoAdReady ("FailPopup")) {
				AdsManager.RequestVideoAds ();
			}

			if (hasScoreMultiplier)
				boardManager.SetupScoreMuliplier (scoreMultiplierAmount);
		}

		//
		// Init the game scene, it is called only once after the game started
		//
		public override void Init()
		{
			Input.ResetInputAxes();
			
			
			// remove old booster
			BoosterManager.inst.RemoveAllInGameBooster();

			//
			// load level for the board manager
			//
			LoadLevel();

			if (TutorialManager.IsAlwaysShow || UserInfoManager.UserInfo.GetLevelStar(Main.inst.currentLevelData) == 0) {
				if (!hasTutorial ("Brief", FinishBriefTutorial)) {
					FinishBriefTutorial ();
				}
			} else {
				FinishBriefTutorial ();
			}
		}

		public void FinishBriefTutorial() {
			bool hasBooster = checkTodisplayBoosterTutorial(true);
			if (!hasBooster) {
				StartCoroutine(FlyBoard(true));
			}
		}

		public void StartTutorial() {
			if (!hasTutorial ("Brief", FinishBriefTutorial)) {
				FinishBriefTutorial ();
			}
		}
		
		//
		// Set whether to show GUI or not
		//
		public void SetShowGUI(bool show)
		{
			if (show && !GUIShowing)
			{
				GUIShowing = true;
				StartCoroutine(SetShowGUI(true, 0.5f));
			}
			else if (!show)
			{
				GUIShowing = false;
				StartCoroutine(SetShowGUI(false, 0f));
			}
		}

		public IEnumerator SetShowGUI(bool show, float delay)
		{
			yield return new WaitForSeconds(delay);
			// play animation
			if (show) {
				mGUIManager.topGUI.GetComponent<Animation>().Play("BARtop-In");
				mGUIManager.bottomGUI.GetComponent<Animation>().Play("BARbottom-In");
				transform.Find("GameScreenElements").GetComponent<Animation>().Play("BARRight-In");	
			} else {
				mGUIManager.topGUI.GetComponent<Animation>().Play("BARtop-Out");
				mGUIManager.bottomGUI.GetComponent<Animation>().Play("BARbottom-Out");
				transform.Find("GameScreenElements").GetComponent<Animation>().Play("BARRight-Out");
			}

			if (!isStartGameBooster) {
				boardManager.StartGameBooster();
				if (!SeasonalEventManager.GetInstance().IsUserInSeasonalEvent) {
					boardManager.StartGiftBooster();
				}
				isStartGameBooster= true;
			}
		}

		private IEnumerator FlyBoard(bool flyIn) {
			yield return new WaitForSeconds(0.5f);
			flyingPopup = PopupManager.inst.SpawnPopup(POPUP_TYPE.BriefMessagePopup, "");
			yield return new WaitForSeconds(2.5f);
			flyingPopup = null;
		}
		//
		// Load level for the board to display
		//
		public bool LoadLevel()
		{
			CurrentLevelData = Main.inst.currentLevelData;
			if (CurrentLevelData != null)
			{
				boardManager.LoadBoardData(CurrentLevelData.boardName);
				boardManager.GameConstraint = CurrentLevelData.objConfig;

				if (Main.inst.currentLevelData.objective == LevelData.OBJECTIVE.DropToBottom
					|| Main.inst.currentLevelData.objective == LevelData.OBJECTIVE.DestroyCube
					|| Main.inst.currentLevelData.objective == LevelData.OBJECTIVE.ChainLink
					|| Main.inst.currentLevelData.objective == LevelData.OBJECTIVE.DefeatBoss)
				{
					foreach (int targetNumber in Main.inst.currentLevelData.targetNumber)
					{
						boardManager.GameTarget.Add(0);
					}
				}

				return true;
			}
			else
			{
				return false;
			}
		}
		//
		// Destroy the game screen
		//
		public override void Destroy()
		{
			boardManager.DestroyPool();
		}

		//
		// to awake before start the game
		//
		void Awake()
		{
			//
			//remove multi touch
			//
			Input.multiTouchEnabled = false;

			mGUIManager = transform.Find("GUIManager").GetComponent<GUIManager>();
			boardManager = transform.Find("GameScreenElements").GetComponent<BoardManager>();

			IsRunning = false;

			BoardSymbolUtil.InitialBoardSymbolData();

			if (SeasonalEventManager.GetInstance().IsUserInSeasonalEvent) {
				CurrentHiScore = SeasonalProgressManager.GetInstance().GetLevelHighScore(UserInfoManager.UserInfo.levelId);
			} else {
				CurrentHiScore = UserInfoManager.UserInfo.GetLevelHighScore(UserInfoManager.UserInfo.levelId);
			}
		}

		private bool hasTutorial(string subfix, Action callBack) {
			bool isTutorialStarted = TutorialManager.inst.StartTutorial("Level"+ CurrentLevelData.id + subfix, callBack);


			if (subfix == "GamePlay" && isTutorialStarted) {
				setBoardMangerHasTutorial(true);
			}
			return isTutorialStarted;
		}

		private void attachSwrveEventHandler() {
		}

		private void detachSwrveEventHandler() {
		}

		private void setBoardMangerHasTutorial(bool hasTutorialAvailable = false) {
			boardManager.hasTutorial = hasTutorialAvailable;
		}

		//
		// Start the game
		//
		public void StartGame()
		{
			try{
				int levelId = Main.inst.currentLevelData.id;
				int highscore = SeasonalEventManager.GetInstance().IsUserInSeasonalEvent ? SeasonalProgressManager.GetInstance().GetLevelHighScore (levelId) : UserInfoManager.UserInfo.GetLevelHighScore (levelId);
				if (WeekendEventManager.GetInstance() != null && !WeekendEventManager.GetInstance().IsUserInEvent)
					JCGenericEvents.Inst ().CustEvents.LevelEventStart (levelId, highscore);
				else
					JCGenericEvents.Inst ().CustEvents.LevelWeeklyEventStart (Main.inst.currentLevelData.name,highscore);
				JuiceCubesAnalytic.GetInstance().PlayLevel(Main.inst.currentLevelData.id, CurrentHiScore, calculateStars());
			}
			catch (Exception e) {
				Debug.LogError (e.ToString ());
			}

			if (TutorialManager.IsAlwaysShow || UserInfoManager.UserInfo.GetLevelStar (Main.inst.currentLevelData) == 0) {
				if (!SeasonalEventManager.GetInstance ().IsUserInSeasonalEvent && !WeekendEventManager.GetInstance ().IsUserInEvent && !DailyEventManager.GetInstance().IsPlayingLevel) {
					OnTutorial = true;
					if (!hasTutorial ("GamePlay", Resume) && SceneStateManager.CurrentScene == SceneStateManager.SceneStateType.GamePlayScene) {
						Resume ();
					}
				} else if (SceneStateManager.CurrentScene == SceneStateManager.SceneStateType.GamePlayScene) {
					Resume ();
				}
			} else if (SceneStateManager.CurrentScene == SceneStateManager.SceneStateType.GamePlayScene) {
				Resume ();
			}

			if (Main.inst.currentLevelData.objective == LevelData.OBJECTIVE.DefeatBoss) {
				BossManager.PlayIntro();
			}

			// start game
			IsRunning = true;
			if (Debug.isDebugBuild && !Main.inst.HideGodModeButton) {
				HUDFPS.ShowConsole = true;
			}
		}

		//
		// Pause the game
		//
		public void Pause()
		{
			IsRunning = false;
		}

		
		private void prepareDataForQuitingLevel() {

			currentMPC = calculateMPC (calculateFailObjectives ());
			setConStraintBeforeMoveComp ();
		}

		//
		// Reset the game
		//
		public void Reset()
		{
		}

		//
		// Resume the game
		//
		public void Resume()
		{
			if (OnTutorial)
			{
				OnTutorial = false;
			}
			IsRunning = true;
		}

		private 
		bool isExceedingLowestScoreRequirement()
		{	
			if (boardManager.Score >= Main.inst.currentLevelData.scoreTarget[0])
			{
				return true;
			}

			return false;
			
		}

		void OnGUI()
		{
			#if UNITY_IPHONE
			float scaleX = Screen.width/768f;
			float scaleY = Screen.height/1024f;
			#else
			float scaleY = Screen.height/1024f;
			float scaleX = Screen.width/768f;
			#endif

            if (Main.inst.HideGodModeButton) {
                return;
            }


			GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(scaleX, scaleY, 1f));
			if (GUI.Button(new Rect(40f, 120f, 70f, 70f), "God Mode"))
			{
				godMode = !godMode;
			}
			if (godMode)
			{
				if (GUI.Button(new Rect(120f, 120f, 60f, 60f), "Shuffle"))
				{
					MessageData data = new MessageData();
					data.To = (int)SCENE_TYPE.GAME;
					data.From = (int)SCENE_TYPE.GAME;
					data.EventType = (int)GAME_EVENT.RESHUFFLE;
					SceneManager.inst.PushMessageData(data);

					StartCoroutine (boardManager.ShuffleCubesInBoard ());
					godMode = false;
				}
				else if (GUI.Button(new Rect(190f, 120f, 60f, 60f), "Lose"))
				{
					MessageData data = new MessageData();
					data.To = (int)SCENE_TYPE.GAME;
					data.From = (int)SCENE_TYPE.GAME;
					data.EventType = (int)GAME_EVENT.FAIL;
					SceneManager.inst.PushMessageData(data);
					godMode = false;
				}
				else if (GUI.Button(new Rect(260f, 120f, 60f, 60f), "Win1"))
				{
					setConStraintBeforeMoveComp ();
					boardManager.Score = inst.CurrentLevelData.scoreTarget[0];
					MessageData data = new MessageData();
					data.To = (int)SCENE_TYPE.GAME;
					data.From = (int)SCENE_TYPE.GAME;
					data.EventType = (int)GAME_EVENT.SUCCESS;
					SceneManager.inst.PushMessageData(data);
					godMode = false;
				}
				else if (GUI.Button(new Rect(330f, 120f, 60f, 60f), "Win2"))
				{
					setConStraintBeforeMoveComp ();
					boardManager.Score = inst.CurrentLevelData.scoreTarget[1];
					MessageData data = new MessageData();
					data.To = (int)SCENE_TYPE.GAME;
					data.From = (int)SCENE_TYPE.GAME;
					data.EventType = (int)GAME_EVENT.SUCCESS;
					SceneManager.inst.PushMessageData(data);
					godMode = false;
				}
				else if (GUI.Button(new Rect(400f, 120f, 60f, 60f), "Win3"))
				{
					setConStraintBeforeMoveComp ();
					boardManager.Score = inst.CurrentLevelData.scoreTarget[2];
					MessageData data = new MessageData();
					data.To = (int)SCENE_TYPE.GAME;
					data.From = (int)SCENE_TYPE.GAME;
					data.EventType = (int)GAME_EVENT.SUCCESS;
					SceneManager.inst.PushMessageData(data);
					godMode = false;
				} else if (GUI.Button(new Rect(470f, 120f, 60f, 60f), "1 Move"))
				{
					boardManager.setAvailableMove(1);
					godMode = false;
				} else if (GUI.Button(new Rect(540f, 120f, 60f, 60f), "UDID"))
				{
					godMode = false;
				}
			}
		}
		
		public void Update()
		{
			if (IsRunning && !onSummaryPopup && boardManager.UpdateData())
			{
				if(GameConstraint <= 0 || CubeManager.inst.CheckBombGameEnd())
				{
					if (Main.inst.currentLevelData.objective == LevelData.OBJECTIVE.ReachScore) {
						if (boardManager.CheckForExistingBombs() && (!CubeManager.inst.CheckBombGameEnd() || (CubeManager.inst.CheckBombGameEnd() && GameConstraint <= 0))) {
							boardManager.CurrentState = BoardManager.BoardState.FinalizeState;
							boardManager.PrevioustState = BoardManager.BoardState.FinalizeState;
							if(FinalDelay == 0)
							{
								PopupManager.inst.SpawnPopup(POPUP_TYPE.BonusMessagePopup, "");
								FinalDelay--;
							}
							
							if(FinalDelay > 0)
							{
								FinalDelay -= Time.deltaTime;
								if(FinalDelay < 0)
									FinalDelay = 0;
								return;
							}

							if(boardManager.ExplodeAllExistingBombs())
							{
								if(EndGameDelay < GameConfig.inst.EndGameDelay)
								{
									EndGameDelay += Time.deltaTime;
									return;
								}
							
								bool winConditionPassed = WinConditionChecker (false) && isExceedingLowestScoreRequirement ();
								if (winConditionPassed && GameConstraint <= 0) {
									sendEndGameMessage(winConditionPassed);
								} else if(GameConstraint > 0){
									winConditionPassed = winConditionPassed && !CubeManager.inst.CheckBombGameEnd();
									sendEndGameMessage(winConditionPassed);
								}else sendEndGameMessage(false);
								return;
							}
						} else {
							if(EndGameDelay < GameConfig.inst.EndGameDelay)
							{
								EndGameDelay += Time.deltaTime;
								return;
							}

							if(Main.inst.currentLevelData.constraint == LevelData.CONSTRAINT.TimeAttack)
							{
								sendEndGameMessage (WinConditionChecker (false) && isExceedingLowestScoreRequirement () && !CubeManager.inst.CheckBombGameEnd());
							} else {
								bool winConditionPassed = WinConditionChecker (false) && isExceedingLowestScoreRequirement ();
								if (winConditionPassed && GameConstraint <= 0) {
									sendEndGameMessage(winConditionPassed);
								} else if(GameConstraint > 0){
									winConditionPassed = winConditionPassed && !CubeManager.inst.CheckBombGameEnd();
									sendEndGameMessage(winConditionPassed);
								}else sendEndGameMessage(false);
								return;
							}
						}
					} else if (WinConditionChecker (true)) {
						if (boardManager.CheckForExistingBombs() && boardManager.ExplodeAllExistingBombs()) {
							if(EndGameDelay < GameConfig.inst.EndGameDelay)
							{
								EndGameDelay += Time.deltaTime;
								return;
							}
							sendEndGameMessage (WinConditionChecker (false) && isExceedingLowestScoreRequirement () && !CubeManager.inst.CheckBombGameEnd());
							return;
						}
					} else {
						if(EndGameDelay < GameConfig.inst.EndGameDelay)
						{
							EndGameDelay += Time.deltaTime;
							return;
						}
						sendEndGameMessage (WinConditionChecker (false) && isExceedingLowestScoreRequirement () && !CubeManager.inst.CheckBombGameEnd());
						return;
					}
				}
				if (WinConditionChecker (true)) {
					if (boardManager.CheckForExistingBombs() || GameConstraint > 0) {
						boardManager.CurrentState = BoardManager.BoardState.FinalizeState;
						boardManager.PrevioustState = BoardManager.BoardState.FinalizeState;
						if (FinalDelay == 0) {
							PopupManager.inst.SpawnPopup (POPUP_TYPE.BonusMessagePopup, "");
							FinalDelay--;
						}
						
						if (FinalDelay > 0) {
							FinalDelay -= Time.deltaTime;
							if (FinalDelay < 0)
								FinalDelay = 0;
							return;
						}

						if (boardManager.ExplodeAllExistingBombs ()) {
							if(boardManager.GameConstraint > 0) {
								setConStraintBeforeMoveComp();
								if (boardManager.ProcessMoveCompensation())
									return;
							}
							if (EndGameDelay < GameConfig.inst.EndGameDelay) {
								EndGameDelay += Time.deltaTime;
								return;
							}
							sendEndGameMessage ((isExceedingLowestScoreRequirement ()));
						}
					} else {
						if (EndGameDelay < GameConfig.inst.EndGameDelay) {
							EndGameDelay += Time.deltaTime;
							return;
						}
						sendEndGameMessage ((isExceedingLowestScoreRequirement ()));
					}
				}
			}
			// Process hit detection
			// moved to here for multi touch
			ProcessInput();

			checkSceneStateMessage ();
		}

		public override bool ProcessInput (bool pressed, bool hold, bool released, Vector2 inputPosition, int fingerId)
		{
			
			var inputRay = GetRay (inputPosition);

			if (disableAllInput) {
				return false;
			}

			// Whenever a tutorial layer is on top, every input goes to the tutorial layer. 
			// If the tutorial layer consume any input, then stop the process.
			if (TutorialManager.inst.ProcessInput(pressed, hold, released, inputRay))
			{
				return true;
			}

			//
			// forward to popup manager
			//
			PopupManager.inst.ProcessInput(pressed, hold, released, inputRay);

			//
			// if this board is not ready yet
			// do not process the input yet.
			//
			if (!IsRunning || !boardManager.IsBoardReady() || boardManager.CurrentState != BoardManager.BoardState.ReadyState)
				return false;
			//
			// First check if the existing GUI is processed
			//
			if (mGUIManager.ProcessInput(pressed, hold, released, inputRay))
			{
				return true;
			}

			if (hold && boardManager != null && !WinConditionChecker(true) && !CubeManager.inst.CheckBombGameEnd ()) {
				if (pressedTile)
					boardManager.HitTest(inputPosition, inputRay);
			}
			
			if (pressed && !pressedTile && boardManager != null && !WinConditionChecker (true) && !CubeManager.inst.CheckBombGameEnd ()) {
				pressedTile = boardManager.HitTest (inputPosition, inputRay);
			}

			if (released) {
				if (pressedTile) {
					boardManager.DestroyCubeInPathLine();
					
					pressedTile = false;

					boardManager.BombHint.Hide();
				} else
					GUIManager.inst.UnSelectAllBooster();
			}
			if (pressed)
				TutorialManager.inst.HideGuide();
			if (released)
				TutorialManager.inst.ShowGuide();
			
			if (!pressed && !released && !hold) {
				boardManager.DestroyCubeInPathLine();
			}
			
			return false;
		}

		private void processWinLevel() {

			bool newHiScore = false;
			if (SeasonalEventManager.GetInstance().IsUserInSeasonalEvent) {
				newHiScore = SeasonalProgressManager.GetInstance().SetLevelHiscore(UserInfoManager.UserInfo.levelId, boardManager.Score);
				if (!SeasonalProgressManager.GetInstance().GetLevelUnlocked(UserInfoManager.UserInfo.levelId + 1)) {
					RewardPack rewardPack = SeasonalEventManager.GetInstance().CurrentSeasonalEvent.GetFirstRewardPackageDataFromLevelID(UserInfoManager.UserInfo.levelId, true);
					if (rewardPack != null) {
						RewardManager.inst.RedeemReward(ActionType.FIRST_FINISH_LEVEL, UserInfoManager.UserInfo.levelId, rewardPack.rewards);
					}
					SeasonalProgressManager.GetInstance().SetLevelUnlocked(UserInfoManager.UserInfo.levelId + 1, true);
					UserInfoManager.UserInfo.isSeasonalPassLevel = true;
					if (SeasonalEventManager.GetInstance().IsCompleted) {
						SeasonalEventManager.GetInstance().HasJustBeenCompleted = true;
					}
				}
				if(newHiScore) {
					SeasonalProgressManager.GetInstance().Save();
				}
				
			} else if (WeekendEventManager.GetInstance().IsUserInEvent) { 
				WeekendEventManager.GetInstance().LevelSuccess();
			} else if (DailyEventManager.GetInstance().IsPlayingLevel) {
				DailyEventManager.GetInstance().FinishCurrentLevel(true);
			} else {
				if (UserInfoManager.UserInfo.levelId > UserInfo.GATE_LEVEL_ID) {
					newHiScore = UserInfoManager.UserInfo.SetLevelHiscore(UserInfoManager.UserInfo.GetLastUnlockedLevel(false, false), UserInfo.PASSPORTS_PER_GATE);
					MessageData data = new MessageData();
					data.EventType = (int)LEVEL_SELECT_EVENT_TYPE.UNLOCK_CHAPTER_BY_PASSPORT;
					data.From = MessageDefinition.POPUP_MANAGER;
					data.To = MessageDefinition.LEVELSELECT_MANAGER;
					SceneManager.inst.PushMessageData(data);
					UserInfoManager.UserInfo.startPassportTime = 0;
					UserInfoManager.Save ();
				}
				else {
					newHiScore = UserInfoManager.UserInfo.SetLevelHiscore(UserInfoManager.UserInfo.levelId, boardManager.Score);
					if (newHiScore) {
						ServerUserManager.inst.AddServerActivity(ActivityType.finishLevel, new string[]{UserInfoManager.UserInfo.levelId.ToString(), boardManager.Score.ToString()});
					}

					if(UserInfoManager.UserInfo.GetLevelStar(UserInfoManager.UserInfo.levelId) == 3)
					{
						AchievementManager.SendEventMessage(AchievementEventDefinition.EventDataType.Attain3Stars, UserInfoManager.UserInfo.levelId.ToString());
					}
					
					// check if this is a gate
					BorderLevel currentLevel = LevelDataManager.GetChapterBorder (UserInfoManager.UserInfo.levelId);
					int chapterNo = LevelDataManager.GetCurrentChapterNo(UserInfoManager.UserInfo.levelId) + UserInfo.GATE_LEVEL_ID;
					if (currentLevel != null && currentLevel.level == UserInfoManager.UserInfo.levelId && currentLevel.passportNeeded) {
						if (!UserInfoManager.UserInfo.GetLevelUnlocked (chapterNo)) {
							UserInfoManager.UserInfo.SetLevelUnlocked (chapterNo, true);

							// Unlock a new chapter
							JCGenericEvents.Inst ().SetUserCurrentLevel (chapterNo);
							JCGenericEvents.Inst ().ResetUserFuthestLevelRetry();
							if (chapterNo != 10001) {
								ServerUserManager.inst.AddServerActivity (ActivityType.unlockGate, new string[] {
									chapterNo.ToString ()
								});
							}
							if (ServerUserManager.inst.IsLoggedIn && ServerUserManager.inst.SocialHelper.IsLoggedIn) {
								(ServerUserManager.inst.SocialHelper as FacebookHelper).FacebookPostCompletedLevel(UserInfoManager.UserInfo.levelId
		                                                                                                          , UserInfoManager.UserInfo.GetLevelStar(UserInfoManager.UserInfo.levelId)
		                                                                                                          , boardManager.Score
		                                                                                                          , ServerUserManager.inst.fbUser.Name);
							}
							UserInfoManager.UserInfo.isPassLevel = true;
							RewardManager.inst.RedeemReward(ActionType.FIRST_FINISH_LEVEL, UserInfoManager.UserInfo.levelId);
						}
					} else if (!UserInfoManager.UserInfo.GetLevelUnlocked (UserInfoManager.UserInfo.levelId + 1)) {
						// unlock next level
						UserInfoManager.UserInfo.SetLevelUnlocked(UserInfoManager.UserInfo.levelId + 1, true);
						JCGenericEvents.Inst().ResetUserFuthestLevelRetry();

						ServerUserManager.inst.SocialHelper.LogEvent("AchievedLevel", new Dictionary<string, object>{
							{
								"Level",
								UserInfoManager.UserInfo.levelId + 1
							}
						});
						ServerUserManager.inst.AddServerActivity(ActivityType.unlockLevel, new string[]{(UserInfoManager.UserInfo.levelId + 1).ToString()});

						if (ServerUserManager.inst.IsLoggedIn && ServerUserManager.inst.SocialHelper.IsLoggedIn) {
							(ServerUserManager.inst.SocialHelper as FacebookHelper).FacebookPostCompletedLevel(UserInfoManager.UserInfo.levelId
		                                                                                                          , UserInfoManager.UserInfo.GetLevelStar(UserInfoManager.UserInfo.levelId)
		                                                                                                          , boardManager.Score
		                                                                                                          , ServerUserManager.inst.fbUser.Name);
						}

						UserInfoManager.UserInfo.isPassLevel = true;

						// award when finish level
						RewardManager.inst.RedeemReward(ActionType.FIRST_FINISH_LEVEL, UserInfoManager.UserInfo.levelId);

						// check if player passed the level where the booster gift is good for certain time.
						foreach (BoosterTypeDef booster in freeBoostersOnUnlock) {
							if (UserInfoManager.UserInfo.levelId == BoosterManager.inst.GetBooster(booster).AvailableAfterLevel) {
								ServerUserManager.inst.giftManager.AddGift(BoosterData.BoosterDict[booster], null, freeBoostersOnUnlockQuantity);
							}
						}
						
						string levelId = (UserInfoManager.UserInfo.levelId + 1).ToString();
						AchievementManager.SendEventMessage(AchievementEventDefinition.EventDataType.UnlockLevel, levelId);
					}
				}
			}

			// Add ticket when user finished level
			UserInfoManager.UserInfo.AddTicket(true);
			UserInfoManager.Save();
			
			AchievementManager.SaveAchievementStatus();
			
			if (newHiScore || UserInfoManager.UserInfo.isPassLevel) {
				GooglePlayServiceManager.SaveLeaderboardScore(UserInfoManager.UserInfo.GetTotalLevelHighscores());
			}


			
			JuiceCubesAnalytic.GetInstance().LevelSuccess(boardManager.Score, calculateStars(), getContstraintUsed(), getGoldUsedInThisLevel());
			onSummaryPopup = true;

			string hasBonus = hasScoreMultiplier ? "Bonus" : string.Empty;
			PopupManager.inst.SpawnPopup(POPUP_TYPE.DebriefMessagePopup,"Win" + hasBonus);
			if (MapChestController.inst.IsActive ()) {
				ChestUnitController chestUnitController = MapChestController.inst.GetChestByLevelIndex (UserInfoManager.UserInfo.levelId);
				if(chestUnitController != null)
					chestUnitController.RedeemReward ();
			}

			DestroyedCubesConclusion ();

			// save game at winning level
			GooglePlayServiceManager.SaveGame(false);
		}

		private void processLoseLevel () {
			AchievementManager.ClearMessage();
			setConStraintBeforeMoveComp ();
			if (UserInfoManager.UserInfo.Ticket == 0)
			{
				CampaignController.RequestCampaign (DecisionPoint.outOfHearts);
				System.Random rng = new System.Random();
				int ticks = rng.Next(0,100);
                if (ticks < 50) {
					PlayerPrefs.SetInt("ShowVideoReward",1);
					int alreadyShowVideoAds = PlayerPrefs.GetInt("AlreadyShowVideoAds");
					PlayerPrefs.SetInt("AlreadyShowVideoAds",alreadyShowVideoAds + 1);
                }

			}

			string stringType = Main.inst.currentLevelData.constraint == LevelData.CONSTRAINT.MoveAttack ? "Move" : "Time";

			if (CubeManager.inst.CheckBombGameEnd ())
				stringType = "Bomb";
			
			onSummaryPopup = true;

			currentMPC = calculateMPC(calculateFailObjectives ());

			PopupManager.inst.SpawnSpecialPopup(POPUP_TYPE.FailConfirmPopup, stringType + "," + GameTarget.Count + "," + JellyMaxCount);
			
			DestroyedCubesConclusion ();
		}

		private void DestroyedCubesConclusion() {
			if (Debug.isDebugBuild) {
				string showlog = string.Empty;
				foreach (KeyValuePair<CubeType, int> pair in boardManager.numberOfDestroyedCubes) {
					showlog += pair.Key.ToString() + " : " + pair.Value + "\n";
				}
				Debug.Log (showlog);
			}
			if (CollectingContestManager.GetInstance().IsAvailable()) {
				foreach (KeyValuePair<CubeType, int> pair in boardManager.numberOfDestroyedCubes) {
					CollectingContestManager.GetInstance().AddCollected(CurrentLevelData.id, CurrentLevelData.name, pair.Key, pair.Value);
				}
			}
		}

		public void PauseLevel() {
			if (!OnTutorial) {
				Pause ();
				BasePopup optionPopup = PopupManager.inst.SpawnSpecialPopup(POPUP_TYPE.OptionPopup);
				(optionPopup as OptionPopup).SetupSecondCloseButton(GameSceeneManager.mGUIManager.buttonPause);
			}
		}

		public override bool MessageReciever(MessageData data)
		{
			//
			// base dealt with message
			//
			if (data.To == (int)SCENE_TYPE.GAME)
			{
				switch (data.EventType)
				{
				case 2: // end game from popup
					PauseLevel ();
					prepareDataForQuitingLevel ();
					break;
				case 3:
					mGUIManager.PlayNoMove ();
					Pause();
					break;
				case 6:
					StartGame();
					break;
				case 1:
					Resume();
					break;
				case 8:
					StartCoroutine(boardManager.PlayTimeBombSequence ());
					break;
				case 10:
					StartCoroutine(BossManager.PlayBossWin ());
					break;
				case 4:
					Pause ();
					if (CurrentLevelData.objective == LevelData.OBJECTIVE.DefeatBoss)
						StartCoroutine(BossManager.PlayBossDefeat (processWinLevel));
					else
						processWinLevel ();
					break;
				case 5:
					Pause ();
					processLoseLevel ();
					break;
				case 7:
					Pause ();
					PopupManager.inst.SpawnSpecialPopup(POPUP_TYPE.FailConfirmPopup, "Shuffle" + "," + GameTarget.Count + "," + JellyMaxCount);
					return true;
				case 9:
					StartCoroutine(FlyBoard(true));
					break;
				case 0:
					DestroyedCubesConclusion();
					break;
				}
				return true;
			}
			return false;
		}
		
		private void sendEndGameMessage(bool win)
		{
			MessageData endGameMessgae = new MessageData();
			endGameMessgae.To = (int)SCENE_TYPE.GAME;
			endGameMessgae.From = (int)SCENE_TYPE.GAME;
			endGameMessgae.EventType  = win ? (int)GAME_EVENT.SUCCESS : (int)GAME_EVENT.FAIL;
			SceneManager.inst.PushMessageData(endGameMessgae);
		}

		/*
		 * input param "toEndGame" is for deciding whether it is called by BoardMananger or being used at the end of each level.
		 */ 
		public
		bool WinConditionChecker (bool toEndGame)
		{
			if (!toEndGame && Main.inst.currentLevelData.objective == LevelData.OBJECTIVE.ReachScore) {
				return isExceedingLowestScoreRequirement();
			} else if (Main.inst.currentLevelData.objective == LevelData.OBJECTIVE.DestroyGel) {
				return boardManager.JellyCount <= 0;
			} else if (Main.inst.currentLevelData.objective == LevelData.OBJECTIVE.DropToBottom
				|| Main.inst.currentLevelData.objective == LevelData.OBJECTIVE.DestroyCube
				|| Main.inst.currentLevelData.objective == LevelData.OBJECTIVE.ChainLink) { 
				bool didPassAllConstraints = true;
				for (int i = 0; i < GameTarget.Count; i++) {
					if (GameTarget[i] < Main.inst.currentLevelData.targetNumber[i]) {
						didPassAllConstraints = false;
					}
				}
				return didPassAllConstraints;
			} else if (Main.inst.currentLevelData.objective == LevelData.OBJECTIVE.DefeatBoss) {
				bool didPassAllConstraints = true;
				for (int i = 0; i < GameTarget.Count; i++) {
					if (GameTarget[i] < Main.inst.currentLevelData.targetNumber[i]) {
						didPassAllConstraints = false;
					}
				}
				return didPassAllConstraints;
			}
			return false;
		}

		public void SetOnSummaryPopup (bool param) {
			onSummaryPopup = param;
		}

		private void blockAllInput(bool block) {
			disableAllInput = block;
		}

		private void checkSceneStateMessage() {
			List<MessageData> messageDataList = SceneStateManager.GetMessageDataListForThisDestination(MessageDefinition.GAMESCENE_MANAGER);
			if (messageDataList != null && messageDataList.Count > 0) {
				if (!GameSceeneManager.OnTutorial && GameSceeneManager.IsRunning) {
					foreach (MessageData messageData in messageDataList) {
						if (messageData.EventType == (int)SceneStateManager.SceneEvent.Open) {
							List<object> data = messageData.Data;
							var sceneType = (SceneStateManager.SceneStateType)data[0];
							if (sceneType == SceneStateManager.SceneStateType.OptionScene) {
								if (PopupManager.inst.CheckIsGameCanPause(POPUP_TYPE.OptionPopup)) {
									Pause ();
									prepareDataForQuitingLevel ();
								}
								BasePopup optionPopup = PopupManager.inst.SpawnSpecialPopup(POPUP_TYPE.OptionPopup);
								(optionPopup as OptionPopup).SetupSecondCloseButton(GameSceeneManager.mGUIManager.buttonPause);
							}
							else if (sceneType == SceneStateManager.SceneStateType.FailConfirmation) {
								string stringType = Main.inst.currentLevelData.constraint == LevelData.CONSTRAINT.MoveAttack ? "Move" : "Time";
								PopupManager.inst.SpawnSpecialPopup(POPUP_TYPE.FailConfirmPopup, stringType + "," + GameTarget.Count + "," + JellyMaxCount);
								SceneStateManager.ResetSceneState();
							}
						}
					}
				}
				SceneStateManager.ClearMessageDataFromDestination(MessageDefinition.GAMESCENE_MANAGER);
			}
		}

		private void WalletCallback(int newBalance, int addedValue, Wallet.GoldChangeReason reason) {
			if (reason == Wallet.GoldChangeReason.DefaultSpend) {
				goldUsedInThisLevel += addedValue;
			}
		}

		private void HandleIncreaseConstraints(int number) {
			additionalContraint += number;
		}

		public int getGoldUsedInThisLevel() {
			return JuiceCubesAnalytic.GetInstance().getGoldSpentBeforeStartLevel() + Math.Abs(goldUsedInThisLevel);
		}

		public float getContstraintUsed() {
			float oriConstraint = Main.inst.currentLevelData.objConfig + additionalContraint;
			additionalContraint = 0;
			return oriConstraint - constraintBeforeMoveComp;
		}

		public void processReplayLevel() {
			JuiceCubesAnalytic.GetInstance().setDataForReplay(true, GetMPC(), Score, calculateStars());
		}

		public float GetMPC () {
			return currentMPC;
		}

		private void setConStraintBeforeMoveComp() {
			constraintBeforeMoveComp = GameConstraint;
		}

		private bool disableAllInput;
		public bool pressedTile;
		public bool isStartGameBooster;
		public BasePopup flyingPopup;
		public static bool hasScoreMultiplier;
		private bool godMode;
		private float scoreMultiplierAmount = 2f;

		private float constraintBeforeMoveComp;
		private float currentMPC;

		private const int freeBoostersOnUnlockQuantity = 2;

		private bool onSummaryPopup = false;

		private float additionalContraint = 0;
		private int goldUsedInThisLevel = 0;

		private List<BoosterTypeDef> freeBoostersOnUnlock = new List<BoosterTypeDef>
		{
			BoosterTypeDef.RemoveOneFruit,
			BoosterTypeDef.SwitchTwoFruits,
		};

		private float calculateMPC(Dictionary<string, float> failObjectives) {
			int objectivesCount = 0;
			switch (Main.inst.currentLevelData.objective) {
			case LevelData.OBJECTIVE.DropToBottom:
			case LevelData.OBJECTIVE.DestroyGel:
			case LevelData.OBJECTIVE.ReachScore:
				objectivesCount = 1;
				break;
			case LevelData.OBJECTIVE.DestroyCube:
			case LevelData.OBJECTIVE.DefeatBoss:
				objectivesCount = Main.inst.currentLevelData.targetType.Count;
				break;
			case LevelData.OBJECTIVE.ChainLink:
				objectivesCount = Main.inst.currentLevelData.chainLinkNumber.Count;
				break;
			}

			List<float> percentages = new List<float>();
			if (failObjectives.Count > 0) {
				foreach (KeyValuePair<string, float> pair in failObjectives) {
					percentages.Add(pair.Value);
				}
			}

			for (int i = 0; i < percentages.Count; i++) {
				if (percentages[i] >= 100f) {
					percentages[i] = 100f;
				}
			}

			float totalPercentage = percentages.Sum();
			return totalPercentage / objectivesCount;
		}

		private Dictionary<string, float> calculateFailObjectives() {
			int startIndex = 1;
			Dictionary<string, float> objectivesProgress = new Dictionary<string, float> ();
			LevelData levelData = Main.inst.currentLevelData;
			if (levelData.objective == LevelData.OBJECTIVE.ReachScore) {
				objectivesProgress.Add ("Score", (Score * 100f) / levelData.scoreTarget[0]);
			}
			if (levelData.objective == LevelData.OBJECTIVE.DestroyGel) {
				objectivesProgress.Add ("Sand", ((JellyMaxCount - JellyCount) * 100f) / JellyMaxCount);
				startIndex++;
			}
			for (int i = startIndex; i <= GameTarget.Count; i++) {
				if (levelData.objective != LevelData.OBJECTIVE.ChainLink)
					objectivesProgress.Add (levelData.targetType [i - 1].ToString (), (GameTarget [i - 1] * 100f) / levelData.targetNumber [i - 1]);
				else
					objectivesProgress.Add ("Chain" + levelData.chainLinkNumber[i-1], (GameTarget [i - 1] * 100f) / levelData.targetNumber [i - 1]);
			}
			return objectivesProgress;
		}

		private int calculateStars() {
			LevelData levelData = Main.inst.currentLevelData;
			int numOfStar = 0;
			if (levelData != null) {
				if (Score >= levelData.scoreTarget[2]) {
					numOfStar = 3;
				} else if (Score >= levelData.scoreTarget[1]) {
					numOfStar = 2;
				} else if (Score >= levelData.scoreTarget[0]) {
					numOfStar = 1;
				} else {
					numOfStar = 0;
				}
			}
			return numOfStar;
		}

		/**
		 * True if there is an unlock tutorial.
		 */ 
		public static bool checkTodisplayBoosterTutorial(bool displayPopup) {
			foreach (BoosterTypeDef boosterType in Enum.GetValues(typeof(BoosterTypeDef))) {
				if (boosterType == BoosterTypeDef.ShuffleGameBoard
				    || boosterType == BoosterTypeDef.RemoveOneFruit
				    || boosterType == BoosterTypeDef.DestroyCastle
				    || boosterType == BoosterTypeDef.SwitchTwoFruits) {
					Booster booster = BoosterManager.inst.GetBooster(boosterType);
					if (booster != null && booster.AvailableAfterLevel + 1 == Main.inst.currentLevelData.id && !SeasonalEventManager.GetInstance().IsUserInSeasonalEvent) {
						if (displayPopup) {
							if (ServerUserManager.inst.IsLoggedIn && ServerUserManager.inst.SocialHelper.IsLoggedIn) {
								(ServerUserManager.inst.SocialHelper as FacebookHelper).FacebookPostUnlockBooster(ServerUserManager.inst.fbUser.Name, boosterType);
							}
							PopupManager.inst.SpawnPopup(POPUP_TYPE.BoosterUnlockedPopup, boosterType.ToString(), (result) => {
								SceneStateManager.SetCurrentSceneState(SceneStateManager.SceneStateType.GamePlayScene);
							});
						}
						return true;
					}
				}
			}
			return false;
		}

		void OnDestroy() {
			detachSwrveEventHandler ();
			mGUIManager.PurchaseAdditionalConstraint -= HandleIncreaseConstraints;
			boardManager.AddMoreContraints -= HandleIncreaseConstraints;
			MainLoader.Instance.Wallet.Unregister(WalletCallback);
		}

		private void processResetRetryCount() {
			BorderLevel currentLevel = LevelDataManager.GetChapterBorder (UserInfoManager.UserInfo.levelId);
			int chapterNo = LevelDataManager.GetCurrentChapterNo(UserInfoManager.UserInfo.levelId) + UserInfo.GATE_LEVEL_ID;
			if (currentLevel.level == UserInfoManager.UserInfo.levelId && currentLevel.passportNeeded) {
				if (!UserInfoManager.UserInfo.GetLevelUnlocked (chapterNo)) {
					JCGenericEvents.Inst().ResetUserFuthestLevelRetry();
				}
			} else if (!UserInfoManager.UserInfo.GetLevelUnlocked (UserInfoManager.UserInfo.levelId + 1)) {
				// unlock next level
				JCGenericEvents.Inst().ResetUserFuthestLevelRetry();
			}
		}
		
		public string GetCombinationString()
		{
			if (CurrentLevelData.objective == LevelData.OBJECTIVE.ChainLink) {
				string result = string.Empty;
				int index = 0;
				foreach (var pair in boardManager.chainLinkAnalyticsDictionary) {
					result += pair.Key.ToString("00") + pair.Value.ToString("00");
					if (index < boardManager.chainLinkAnalyticsDictionary.Count - 1) {
						result += ".";
					}
					index++;
				}
				
				return result;
			}

			return null;
		}
	}
}
