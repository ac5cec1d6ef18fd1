/*
 * Shows the level-failed summary popup. Start picks the weekly-event or regular layout and fills
 * in the score and title. It also picks a fail reason from the level objective, score and
 * constraint, sends fail analytics, and offers a rewarded video when an ad is ready and a reward
 * condition holds. ProcessInput routes taps in priority order to retry, quit/next, the video
 * button and finally the friend panel, and refuses all input once a button has been taken or the
 * popup is closing. Ad availability and reward delivery arrive through
 * FyberAdsManager.OnHasVideoAdsEvent and VideoAdsController.OnRecieveReward, which Start
 * subscribes and DespawnPopup unsubscribes. setupVideoRewardIcon and giveRewardBaseFromCondition
 * use the same gold, then ticket, then booster order, so the icon shown matches what is granted.
 */
using UnityEngine;
using System.Collections.Generic;

namespace v1
{
    /// <summary>
    /// Relies on the inherited node, subNode, btnList, toShow and toDestroy members; node is set at
    /// the top of Start, and every setup method that looks up children under node must run after
    /// that.
    /// </summary>
    public class SummaryFailPopup : BaseMediumPopup
    {
        /// <summary>
        /// Holds the reward count, set to "1" or "2" by setupVideoRewardIcon.
        /// </summary>
        [SerializeField]
        private tk2dTextMesh videoRewardText;
        [SerializeField]
        private tk2dSpriteAnimator videoRewardIcon;
        /// <summary>
        /// Hidden as soon as SetVideoButtons(true) confirms an ad.
        /// </summary>
        [SerializeField]
        private tk2dSpriteAnimator loadingAnimation;

        /// <summary>
        /// Found under node by setupButtons; btnWatchVideo joins btnList only once an ad is
        /// confirmed.
        /// </summary>
        private Button buttonRetry;
        private Button buttonQuit;
        private Button btnWatchVideo;
        private Button buttonNext;
        private tk2dTextMesh titleText, objectiveText;
        /// <summary>
        /// Set by Init from its param and read by setupObjectiveText and sendLevelFailEvent, so
        /// they only affect text and analytics if Init has run before Start.
        /// </summary>
        private bool isQuit = false;
        private bool isBoom = false;
        /// <summary>
        /// Records which panel was built under BotNode; only FRIENDPANEL lets the friend panel
        /// block or receive input.
        /// </summary>
        private enum SubNodeType { FRIENDPANEL, WEEKLYPROGRESS }
        private SubNodeType subNodeType;
        private FriendPanel friendPanel;
        private WeeklyProgressPanel progressPanel;
        /// <summary>
        /// Once non-null, ProcessInput returns false for all later input; it is set by retry when a
        /// ticket is available and by quit or next.
        /// </summary>
        private Button pressedButton = null;
        private TextMesh objectiveTextKr, objectiveTextKrShadow, failTextKr, failTextKrShadow;
        private tk2dTextMesh failText;
        private tk2dAnimatedSprite objIcon;
        [SerializeField]
        private Transform cryingCubeRegular;
        [SerializeField]
        private Transform cryingCubePirate;
        [SerializeField]
        private Transform friendPanelPrefab;
        [SerializeField]
        private Transform weeklyProgressPanelPrefab;
        [SerializeField]
        private Animator layoutAnim;
        [SerializeField]
        tk2dSpriteAnimator cryingCube;
        [SerializeField]
        tk2dSpriteAnimator cryingLeftEye;
        [SerializeField]
        tk2dSpriteAnimator cryingRightEye;

        /// <summary>
        /// Video taps pass only while this is false; onVideoComplete resets it to false.
        /// </summary>
        bool isPressVideoAdsAlready = false;
        static Dictionary<string, int> coo;

        /// <summary>
        /// Also called again by LoginSuccess and ReStartPopup, so its steps must cope with repeat
        /// runs: panels are reused through the subNode null check and handlers are removed before
        /// being added.
        /// </summary>
        void Start()
        {
            JCGenericEvents.Inst().EnterPopup("SummaryFailPopup");

            node = transform.FindChild("TransformNode");
            int levelNumber = 0;

            // In a weekly event the level comes from UserInfo.levelId; otherwise it comes from the
            // current level data.
            if (WeekendEventManager.GetInstance().IsUserInEvent)
            {
                cryingCubePirate.gameObject.SetActive(true);
                cryingCubeRegular.gameObject.SetActive(false);

                levelNumber = UserInfoManager.UserInfo.levelId;
                setupProgressPanel(levelNumber);
                // Advances the weekly progress animation right after the panel is set up.
                PlayNextProgress();
            }
            else
            {
                cryingCubePirate.gameObject.SetActive(false);
                cryingCubeRegular.gameObject.SetActive(true);

                levelNumber = Main.inst.currentLevelData.id;
                // Levels at or above the gate id get no friend panel, and subNodeType keeps its
                // previous value.
                if (levelNumber < UserInfo.GATE_LEVEL_ID)
                {
                    setupFriendPanels();
                }
            }

            // The board is found by object name; its resetBoardCount decides the shuffle fail
            // message in setupObjectiveText.
            BoardManager boardManager = GameObject.Find("GameScreenElements").GetComponent<BoardManager>();

            // setupText must be after setupFriendPanels
            setupButtons();
            setupText(boardManager);

            // Sends isQuit with the fail analytics, so Init must already have run.
            sendLevelFailEvent();
            toShow = true;

            // With no tickets left, a heart-out event is logged.
            if (UserInfoManager.UserInfo.ticket == 0)
            {
                JCGenericEvents.Inst().CustEvents.CommonEvent("jc.heart.out", false, true);
            }

            // Resets scene state before marking this popup as the current one.
            SceneStateManager.ResetSceneState();
            SceneStateManager.SetCurrentSceneState(SceneStateManager.SceneStateType.FailPopupSummary);
            // Both calls report the level as not passed, and each gets a fresh parameter
            // dictionary built while hasScoreMultiplier still holds its in-game value.
            JCGenericEvents.Inst().CustEvents.LevelPlay(Main.inst.currentLevelData.id, false, getParameterForFailLevelSweve());
            JCGenericEvents.Inst().CustEvents.LevelPlayedWeeklyEvent(Main.inst.currentLevelData.name, false, getParameterForFailLevelSweve());

            // Video Ads, subscribed once however often Start runs
            FyberAdsManager.Instance.OnHasVideoAdsEvent -= SetVideoButtons;
            FyberAdsManager.Instance.OnHasVideoAdsEvent += SetVideoButtons;
            VideoAdsController.GetInstance().OnRecieveReward.RemoveListener(onVideoComplete);
            VideoAdsController.GetInstance().OnRecieveReward.AddListener(onVideoComplete);

            // With no layoutAnim, neither trigger fires and the watch button keeps its prefab
            // state.
            if (layoutAnim != null)
            {
                // Three checks: the "FailPopup" placement is ready, a reward can be given, and the
                // ad manager reports an ad.
                if (VideoAdsController.GetInstance().IsVideoAdReady("FailPopup", "0") && checkIsRewardConditionIsAvaliable() && FyberAdsManager.Instance.HasVideoAd)
                {
                    layoutAnim.SetTrigger("VideoAds");
                
                    // The collider, reward text and icon are switched off here and then switched
                    // back on by SetVideoButtons(true) below; that method also runs later from
                    // OnHasVideoAdsEvent.
                    btnWatchVideo.transform.FindChild("Anim/Sprite").GetComponent<Collider>().enabled = false;
                    btnWatchVideo.transform.FindChild("Anim").gameObject.SetActive(true);
                    btnWatchVideo.transform.FindChild("Anim").GetComponent<Animation>().Play("ScaleIN");
                
                    videoRewardText.gameObject.SetActive(false);
                    videoRewardIcon.gameObject.SetActive(false);

                    SetVideoButtons(true);
                }
                else
                {
                    // With no ad, the button animation root is hidden and the layout uses its
                    // "Normal" state.
                    btnWatchVideo.transform.FindChild("Anim").gameObject.SetActive(false);
                    layoutAnim.SetTrigger("Normal");
                }
            }

            // Cleared only after the analytics calls above have read it.
            GameSceeneManager.hasScoreMultiplier = false;
        }
        #region VideoAds
        System.Collections.IEnumerator DelayRemoveVideoButton()
        {
            yield return new WaitForSeconds(15f);

            hideVideoRewardButton();
        }

        /// <summary>
        /// Handles OnHasVideoAdsEvent. True shows the reward text and icon, hides the loader and
        /// enables the button collider. False hides the button through hideVideoRewardButton.
        /// </summary>
        void SetVideoButtons(bool hasVideoAds)
        {
            if (hasVideoAds == true)
            {
                videoRewardText.gameObject.SetActive(true);
                loadingAnimation.gameObject.SetActive(false);
                videoRewardIcon.gameObject.SetActive(true);

                btnWatchVideo.transform.FindChild("Anim/Sprite").GetComponent<Collider>().enabled = true;

                // The icon is chosen before the button becomes tappable through btnList.
                setupVideoRewardIcon();
                // This puts the video button into btnList only once an ad is confirmed, and once
                // however often the event fires.
                if (!btnList.Contains(btnWatchVideo))
                    btnList.Add(btnWatchVideo);
            }
            else
            {
                hideVideoRewardButton();
            }
        }

        /// <summary>
        /// Unsubscribes both ad handlers before the base despawn, so a removed popup gets no more
        /// ad or reward callbacks; WeeklyQuitCoroutine calls this directly.
        /// </summary>
        public override void DespawnPopup()
        {
            FyberAdsManager.Instance.OnHasVideoAdsEvent -= SetVideoButtons;
            VideoAdsController.GetInstance().OnRecieveReward.RemoveListener(onVideoComplete);
            base.DespawnPopup();
        }
        #endregion

        /// <summary>
        /// Builds analytics parameters: mpc, score, and the multiplier flag as "True" or "False".
        /// The combination entry is added only when GetCombinationString returns a non-empty
        /// string.
        /// </summary>
        private Dictionary<string, string> getParameterForFailLevelSweve()
        {
            Dictionary<string, string> parameterList = new Dictionary<string, string>();
            parameterList.Add("mpc", GameSceeneManager.inst.GetMPC().ToString());
            parameterList.Add("score_got", GameSceeneManager.Score.ToString());
            parameterList.Add("is_multiply", GameSceeneManager.hasScoreMultiplier.ToString());

            string combinationString = GameSceeneManager.inst.GetCombinationString();
            if (!string.IsNullOrEmpty(combinationString))
            {
                parameterList.Add("combination", combinationString);
            }

            return parameterList;
        }

        /// <summary>
        /// Needs node set. Outside a weekly event, btnList gets quit and retry; inside one, it gets
        /// only next, so the other buttons receive no btnList handling there.
        /// </summary>
        private void setupButtons()
        {
            buttonNext = node.FindChild("ButtonNext").gameObject.GetComponent<Button>();
            buttonRetry = node.FindChild("ButtonRetry").gameObject.GetComponent<Button>();
            buttonQuit = node.FindChild("ButtonQuit").gameObject.GetComponent<Button>();
            btnWatchVideo = node.FindChild("ButtonVideoAds").gameObject.GetComponent<Button>();

            buttonRetry.SetText(Localization.res.Retry.ToUpper());

            // Lays out the watch-ads label after its texts are set, because the layout measures
            // them.
            setWatchAdsButton();

            if (!WeekendEventManager.GetInstance().IsUserInEvent)
            {
                btnList.Add(buttonQuit);
                btnList.Add(buttonRetry);
            }
            else
            {
                btnList.Add(buttonNext);
            }
        }

        /// <summary>
        /// Places three parts right to left from the reward icon. Text_For sits flush left of the
        /// icon, videoicon sits 10 units left of Text_For, and Text_Watch sits 10 units left of
        /// videoicon. Example: icon at x 100 and 40 wide, Text_For 60 wide gives 100-30-20=50. A
        /// videoicon 30 wide gives 50-15-30-10=-5. Text_Watch 80 wide gives -5-40-15-10=-70.
        /// </summary>
        void setWatchAdsButton()
        {
            Localization.setLocalizeText(node.FindChild("ButtonVideoAds/Anim"), "Text_Watch", Localization.res.WatchAds_watch.ToUpper());
            Localization.setLocalizeText(node.FindChild("ButtonVideoAds/Anim"), "Text_For", Localization.res.WatchAds_for.ToUpper());

            // Korean keeps the prefab positions; every other language is repositioned from
            // measured widths.
            if (!Localization.code.Equals("ko"))
            {
                Vector3 vPos = node.FindChild("ButtonVideoAds/Anim/icon").localPosition;

                float iconWidth = node.FindChild("ButtonVideoAds/Anim/icon").GetComponent<tk2dSprite>().GetBounds().size.x;
                string textForText = node.FindChild("ButtonVideoAds/Anim/Text_For").GetComponent<tk2dTextMesh>().text;
                // The width comes from estimated mesh bounds of the current text, so it follows
                // the localized string just set.
                float textForWidth = node.FindChild("ButtonVideoAds/Anim/Text_For").GetComponent<tk2dTextMesh>().GetEstimatedMeshBoundsForString(textForText).size.x;

                node.FindChild("ButtonVideoAds/Anim/Text_For").localPosition = new Vector3(
                            vPos.x - (textForWidth / 2) - (iconWidth / 2),
                            vPos.y, vPos.z);
                float textForX = node.FindChild("ButtonVideoAds/Anim/Text_For").localPosition.x;

                float iconVideoWidth = node.FindChild("ButtonVideoAds/Anim/videoicon").GetComponent<tk2dSprite>().GetBounds().size.x;

                node.FindChild("ButtonVideoAds/Anim/videoicon").localPosition = new Vector3(
                            textForX - (iconVideoWidth / 2) - (textForWidth / 2) - 10
                            , vPos.y, vPos.z);
                float iconVideoX = node.FindChild("ButtonVideoAds/Anim/videoicon").localPosition.x;

                string textWatchText = node.FindChild("ButtonVideoAds/Anim/Text_Watch").GetComponent<tk2dTextMesh>().text;
                float textWatchWidth = node.FindChild("ButtonVideoAds/Anim/Text_Watch").GetComponent<tk2dTextMesh>().GetEstimatedMeshBoundsForString(textWatchText).size.x;

                node.FindChild("ButtonVideoAds/Anim/Text_Watch").localPosition = new Vector3(
                            iconVideoX - (textWatchWidth / 2) - (iconVideoWidth / 2) - 10, vPos.y, vPos.z);
            }
        }

        /// <summary>
        /// progressPanel is only assigned in setupProgressPanel, so this is only valid in the
        /// weekly-event branch.
        /// </summary>
        private void PlayNextProgress()
        {
            progressPanel.PlayNext();
        }

        /// <summary>
        /// Moves BotNode to the camera's world y, then zeroes its local x and z. The friend panel
        /// is built once, 1200 units below in local y. LoginSuccessEvent points back to
        /// LoginSuccess, which reruns Start.
        /// </summary>
        private void setupFriendPanels()
        {
            subNodeType = SubNodeType.FRIENDPANEL;
            Transform BotNode = transform.FindChild("BotNode");
            BotNode.transform.position = new Vector3(BotNode.transform.position.x, Camera.main.transform.position.y, BotNode.transform.position.z);
            BotNode.transform.localPosition = new Vector3(0, BotNode.transform.localPosition.y, 0);
            // On repeat Start runs, the existing subNode is reused rather than instantiated again.
            if (subNode == null)
            {
                subNode = (Transform)Instantiate(friendPanelPrefab);
                subNode.parent = BotNode;
                subNode.localPosition = new Vector3(0, -1200, 0);
                subNode.localEulerAngles = Vector3.zero;
                subNode.localScale = Vector3.one;
            }
            friendPanel = subNode.GetComponent<FriendPanel>();
            friendPanel.LoginSuccessEvent = LoginSuccess;
            friendPanel.setSpawnOrigin(JuiceCubesAnalytic.FromScreen.LevelBrief);
        }

        /// <summary>
        /// Same BotNode positioning and one-time instantiation as the friend panel, using the
        /// weekly progress prefab; SetProgressAnimation receives the level id and false.
        /// </summary>
        private void setupProgressPanel(int levelId)
        {
            subNodeType = SubNodeType.WEEKLYPROGRESS;
            Transform BotNode = transform.FindChild("BotNode");
            BotNode.transform.position = new Vector3(BotNode.transform.position.x, Camera.main.transform.position.y, BotNode.transform.position.z);
            BotNode.transform.localPosition = new Vector3(0, BotNode.transform.localPosition.y, 0);

            if (subNode == null)
            {
                subNode = (Transform)Instantiate(weeklyProgressPanelPrefab);
                subNode.parent = BotNode;
                subNode.localPosition = new Vector3(0, -1200, 0);
                subNode.localEulerAngles = Vector3.zero;
                subNode.localScale = Vector3.one;
            }

            progressPanel = subNode.GetComponent<WeeklyProgressPanel>();
            progressPanel.SetProgressAnimation(levelId, false);
        }

        private void setupText(BoardManager boardManager)
        {
            // Score first, then title, then the fail reason, which also caches the objective icon
            // used by ChangeObjectiveSprite.
            setupCurrentScoreText();
            setupTitleText();
            setupObjectiveText(boardManager);
        }

        private void setupFailText()
        {
            Localization.setLocalizeText(node, "Text1", Localization.res.YouFailed.ToUpper());
        }

        private void setupCurrentScoreText()
        {
            tk2dTextMesh scoreField = node.FindChild("ScoreText").GetComponent<tk2dTextMesh>();
            // "N0" uses the culture's group separator and no decimals, so 12345 shows as "12,345"
            // under a comma-grouping culture.
            scoreField.text = GameSceeneManager.Score.ToString("N0", Localization.ci);
            scoreField.Commit();
        }

        private void setupTitleText()
        {
            int levelNo = 0;

            if (WeekendEventManager.GetInstance().IsUserInEvent)
            {
                levelNo = UserInfoManager.UserInfo.levelId;
            }
            else
            {
                levelNo = Main.inst.currentLevelData.id;
            }

            // Below the gate id the title reads the localized level word plus the number, e.g.
            // level 12 gives "LEVEL 12" in English. Gate levels show the gate title instead.
            if (levelNo < UserInfo.GATE_LEVEL_ID)
                Localization.setLocalizeText(node, "Title", Localization.res.Level.ToUpper() + " " + levelNo);
            else
                Localization.setLocalizeText(node, "Title", Localization.res.GateLevel.ToUpper());
        }

        /// <summary>
        /// The message is chosen in order: quit first, then shuffle, then by objective. Objectives
        /// without a case leave failMessage empty, so Text2 is cleared. The Korean TextMesh fields
        /// are looked up but the text is written through setLocalizeText on "Text2".
        /// </summary>
        private void setupObjectiveText(BoardManager boardManager)
        {
            string failMessage = string.Empty;

            // TextMesh
            objectiveText = node.FindChild("Text2").gameObject.GetComponent<tk2dTextMesh>();
            objectiveTextKr = node.FindChild("Text2_kr").gameObject.GetComponent<TextMesh>();
            objectiveTextKrShadow = node.FindChild("Text2_kr/shadow").gameObject.GetComponent<TextMesh>();
            objIcon = node.FindChild("Objective").GetComponent<tk2dAnimatedSprite>();


            if (isQuit) // QUIT
            {
                failMessage = Localization.res.FailQuit.ToUpper();
                objIcon.GetComponent<Renderer>().enabled = false;
            }
            else
            {
                LevelData levelData = Main.inst.currentLevelData;
                // Three or more board resets show the shuffle message whatever the objective.
                if (boardManager.resetBoardCount > 2) // SHUFFLE
                {
                    failMessage = Localization.res.FailShuffle.ToUpper();
                }
                else
                {
                    switch (levelData.objective)
                    {
                        case LevelData.OBJECTIVE.DestroyGel: // SAND
                            // Reaching the first score target means the objective itself was
                            // missed. Example: target 5000 and score 6200 gives FailSand, while
                            // score 4000 gives the move or time score message depending on the
                            // constraint.
                            if (GameSceeneManager.Score >= Main.inst.currentLevelData.scoreTarget[0])
                            {
                                failMessage = Localization.res.FailSand.ToUpper();
                            }
                            else if (levelData.constraint == LevelData.CONSTRAINT.MOVE)
                            {
                                failMessage = Localization.res.FailMoveScore.ToUpper();
                            }
                            else
                            {
                                failMessage = Localization.res.FailTimeScore.ToUpper();
                            }
                            objIcon.Play("sand");
                            break;

                        case LevelData.OBJECTIVE.DropToBottom: // DROP
                            if (GameSceeneManager.Score >= Main.inst.currentLevelData.scoreTarget[0])
                            {
                                failMessage = Localization.res.FailBringDown.ToUpper();
                            }
                            else if (levelData.constraint == LevelData.CONSTRAINT.MOVE)
                            {
                                failMessage = Localization.res.FailMoveScore.ToUpper();
                            }
                            else
                            {
                                failMessage = Localization.res.FailTimeScore.ToUpper();
                            }
                            // The icon animation is named after the first target type's string
                            // form.
                            objIcon.Play(Main.inst.currentLevelData.targetType[0].ToString());
                            break;

                        case LevelData.OBJECTIVE.DestroyCube: // MAKE
                            if (GameSceeneManager.Score >= Main.inst.currentLevelData.scoreTarget[0])
                            {
                                failMessage = Localization.res.FailOrder.ToUpper();
                            }
                            else if (levelData.constraint == LevelData.CONSTRAINT.MOVE)
                            {
                                failMessage = Localization.res.FailMoveScore.ToUpper();
                            }
                            else
                            {
                                failMessage = Localization.res.FailTimeScore.ToUpper();
                            }

                            objIcon.Play(Main.inst.currentLevelData.targetType[0].ToString());
                            break;

                        // A boom ending overrides the move or time score message, and this
                        // objective shows no icon.
                        case LevelData.OBJECTIVE.ReachScore: // SCORE
                            if (levelData.constraint == LevelData.CONSTRAINT.MOVE)
                            {
                                if (isBoom) // boom-specific
                                {
                                    failMessage = Localization.res.FailBombDetail.ToUpper();
                                }
                                else
                                {
                                    failMessage = Localization.res.FailMoveScore.ToUpper();
                                }
                            }
                            else
                            {
                                if (isBoom) // boom-specific
                                {
                                    failMessage = Localization.res.FailBombDetail.ToUpper();
                                }
                                else
                                {
                                    failMessage = Localization.res.FailTimeScore.ToUpper();
                                }
                            }
                            objIcon.GetComponent<Renderer>().enabled = false;
                            break;

                        case LevelData.OBJECTIVE.ChainLink:
                            // The icon is set before the message, from a sprite name kept on
                            // GameSceeneManager.
                            objIcon.Play(GameSceeneManager.ChainLinkObjectiveSprite);

                            if (GameSceeneManager.Score >= Main.inst.currentLevelData.scoreTarget[0])
                            {
                                failMessage = Localization.res.FailChainLink.ToUpper();
                            }
                            else if (levelData.constraint == LevelData.CONSTRAINT.MOVE)
                            {
                                failMessage = Localization.res.FailMoveScore.ToUpper();
                            }
                            else
                            {
                                failMessage = Localization.res.FailTimeScore.ToUpper();
                            }
                            break;
                    }
                }
            }

            Localization.setLocalizeText(node, "Text2", failMessage);
        }

        /// <summary>
        /// "Quit" sets isQuit and "Boom" sets isBoom; any other value sets neither. param must be
        /// non-null because Equals is called on it.
        /// </summary>
        public override void Init(string param)
        {
            base.Init(param);
            if (param.Equals("Quit")) isQuit = true;
            else if (param.Equals("Boom")) isBoom = true;
        }

        /// <summary>
        /// Returns true when a tap was handled. The checks run in a fixed order, and the first
        /// button that takes the tap ends the call.
        /// </summary>
        public override bool ProcessInput(bool pressed, bool hold, bool released, Ray ray)
        {
            if (toDestroy)
                return false;
            if (pressedButton != null)
                return false;
            // Blocks all input while the friend panel is logging in.
            if (subNodeType == SubNodeType.FRIENDPANEL && friendPanel && friendPanel.IsLoggingIn)
                return false;
            if (buttonRetry != null && buttonRetry.ProcessInput(pressed, hold, released, ray))
            {
                int ticket = UserInfoManager.UserInfo.ticket;
                // Refreshes the ticket count before deciding whether a retry is allowed.
                UserInfoManager.UserInfo.UpdateTicket();
                SceneStateManager.IsLoading = false;
                // With a ticket, this popup closes and BriefPopup opens with "RetryInstant".
                // Without one, NoTicketPopup opens and this popup stays with pressedButton still
                // null.
                if (UserInfoManager.UserInfo.ticket > 0)
                {
                    pressedButton = buttonRetry;
                    PopupManager.inst.DespawnPopup(this, false, false); // destroy itself, not forced mode
                    PopupManager.inst.SpawnPopup(POPUP_TYPE.BriefPopup, "RetryInstant", null);
                    AudioManager.inst.FadeOutBGM();
                    ProcessIncreaseRetryCount();
                }
                else
                {
                    PopupManager.inst.SpawnSpecialPopup(POPUP_TYPE.NoTicketPopup, "GameScene", null, false);
                }
                // Runs whether or not a ticket was available.
                GameSceeneManager.inst.processReplayLevel();
                return true;
            }
            // && binds tighter than ||, so each button is checked only if it is non-null, and quit
            // and next share one handler.
            if (buttonQuit != null && buttonQuit.ProcessInput(pressed, hold, released, ray) ||
                buttonNext != null && buttonNext.ProcessInput(pressed, hold, released, ray))
            {
                FlurryCustomEventManager.inst.LogEventWithLevelNumber("GiveUp");
                SceneStateManager.IsLoading = false;
                // Tells LevelSelect the game screen was left, using the event enum's zero value.
                MessageData messageData = new MessageData() { To = SceneName.LevelSelect, From = SceneName.GameScreen, EventType = (int)default(MessageData.MessageDataEvent) };
                SceneManager.inst.PushMessageData(messageData);
                // Assigned buttonQuit for either button; only its being non-null matters, for
                // blocking later input.
                pressedButton = buttonQuit;
                // In a weekly event no scene is loaded here unless the seasonal branch below
                // applies; the coroutine handles the exit.
                if (WeekendEventManager.GetInstance().IsUserInEvent)
                {
                    StartCoroutine(WeeklyQuitCoroutine());
                }

                // A seasonal map returns to the seasonal scene and background while the event is
                // active, and to LevelSelect otherwise.
                if (SeasonalEventManager.GetInstance().IsUserInSeasonalMap)
                {
                    if (SeasonalEventManager.GetInstance().CheckCachIsSeasonEventActive)
                    {
                        SceneManager.inst.LoadSceneWithDifferentBackground(
                               SeasonalEventManager.GetInstance().CurrentSeasonalEvent.SceneName
                               , SeasonalEventManager.GetInstance().CurrentSeasonalEvent.BackgroundPrefab, false);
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
            // The button's ProcessInput runs before the flag check, so it still sees the tap even
            // when the flag blocks it.
            if (btnWatchVideo != null && btnWatchVideo.ProcessInput(pressed, hold, released, ray) && isPressVideoAdsAlready == false)
            {
                VideoAdsController.GetInstance().TriggerVideoAds("FailPopup", string.Empty, true);
                return true;
            }
            // Any tap no button took is passed to the friend panel, whose result becomes this
            // method's result.
            if (subNodeType == SubNodeType.FRIENDPANEL && friendPanel != null)
            {
                return friendPanel.ProcessInput(pressed, hold, released, ray);
            }
            return false;
        }

        /// <summary>
        /// Reads the animation length before playing it, disables the three buttons and waits that
        /// long. Then it despawns and shows the weekend gate popup. Closing that popup exits the
        /// event to LevelSelect, and unlocking starts the event again.
        /// </summary>
        System.Collections.IEnumerator WeeklyQuitCoroutine()
        {
            float nextAnimationLength = progressPanel.GetNextAnimationLength();
            PlayNextProgress();
            buttonNext.disabled = true;
            buttonQuit.disabled = true;
            btnWatchVideo.disabled = true;
            yield return new WaitForSeconds(nextAnimationLength);
            DespawnPopup();
            WeekendGatePopup popup = WeekendEventManager.GetInstance().ShowWeekendPopup();
            popup.SetupCallbackForCloseEvent(ExitWeeklyEvent);
            popup.SetupCloseButtonCallback(() =>
            {
                ExitWeeklyEvent();
                return true;
            }
            );
            popup.SetupCallbackForUnlockButton(() =>
            {
                WeekendEventManager.GetInstance().StartEvent();
                return true;
            }
            );
        }

        /// <summary>
        /// Loads LevelSelect before exiting the weekly event.
        /// </summary>
        private void ExitWeeklyEvent()
        {
            SceneManager.inst.LoadScene("LevelSelect", true, true);
            WeekendEventManager.GetInstance().ExitEvent();
        }

        /// <summary>
        /// Runs every frame from Update. Back-to-map messages exit any weekly event and load the
        /// seasonal scene or LevelSelect. The list is cleared afterwards, so each message acts once
        /// and other event types are dropped.
        /// </summary>
        private void CheckSceneStateMessage()
        {
            List<MessageData> messageDataList = SceneStateManager.GetMessageDataListForThisDestination(SceneName.Levelselect_popup);
            if (messageDataList != null && messageDataList.Count > 0)
            {
                foreach (MessageData data in messageDataList)
                {
                    switch (data.EventType)
                    {
                        case (int)MessageData.MessageDataEvent.Levelselect_back_to_map:
                            if (WeekendEventManager.GetInstance().IsUserInEvent)
                            {
                                WeekendEventManager.GetInstance().ExitEvent();
                            }

                            if (SeasonalEventManager.GetInstance().IsUserInSeasonalMap)
                            {
                                SceneManager.inst.LoadSceneWithDifferentBackground(
                                    SeasonalEventManager.GetInstance().CurrentSeasonalEvent.SceneName
                                    , SeasonalEventManager.GetInstance().CurrentSeasonalEvent.BackgroundPrefab, false);
                            }
                            else
                            {
                                SceneManager.inst.LoadScene("LevelSelect", true, true);
                            }
                            break;
                    }
                }
                SceneStateManager.ClearMessageDataFromDestination(SceneName.Levelselect_popup);
            }
        }

        /// <summary>
        /// The final argument marks whether the player quit rather than ran out.
        /// </summary>
        private void sendLevelFailEvent()
        {
            JuiceCubesAnalytic.GetInstance().LevelFail(
                GameSceeneManager.inst.GetMPC()
                , GameSceeneManager.Score
                , GameSceeneManager.inst.getContstraintUsed()
                , GameSceeneManager.inst.getGoldUsedInThisLevel()
                , isQuit);
        }

        #region for friend panel callbacks
        /// <summary>
        /// Reruns Start so the popup rebuilds after the friend panel logs in.
        /// </summary>
        public void LoginSuccess(string param)
        {
            Start();
        }

        /// <summary>
        /// Shows the failure message in an error popup.
        /// </summary>
        public void LoginFail(string message)
        {
            PopupManager.inst.SpawnPopup(POPUP_TYPE.ErrorPopup, message, null);
        }
        #endregion

        /// <summary>
        /// Rebuilds through Start, then lets the friend panel restart if it is the active sub
        /// panel.
        /// </summary>
        public override void ReStartPopup()
        {
            Start();
            if (subNodeType == SubNodeType.FRIENDPANEL && friendPanel != null)
                friendPanel.ReStartPopup();
        }

        public override void Update()
        {
            base.Update();

            // Polls for scene messages each frame after the base update.
            CheckSceneStateMessage();

            if (Input.GetKey(KeyCode.T)) // for testing hide button
            {
                hideVideoRewardButton();
            }
        }

        /// <summary>
        /// Counts a retry only when the player is at their furthest level. On a chapter border that
        /// needs a passport, it checks whether the level at chapter number plus GATE_LEVEL_ID is
        /// locked. Otherwise it checks whether levelId + 1 is locked, e.g. level 30 with level 31
        /// still locked counts.
        /// </summary>
        private void ProcessIncreaseRetryCount()
        {
            BorderLevel currentBorder = LevelDataManager.GetChapterBorder(UserInfoManager.UserInfo.levelId);
            int nextChapterBorderLevelNo = LevelDataManager.GetCurrentChapterNo(UserInfoManager.UserInfo.levelId) + UserInfo.GATE_LEVEL_ID;

            if (currentBorder.level == UserInfoManager.UserInfo.levelId && currentBorder.passportNeeded == true)
            {
                if (UserInfoManager.UserInfo.GetLevelUnlocked(nextChapterBorderLevelNo) == false)
                    JCGenericEvents.Inst().IncreaseUserFurthestLevelRetry();
            }
            else
            {
                if (UserInfoManager.UserInfo.GetLevelUnlocked(UserInfoManager.UserInfo.levelId + 1) == false)
                    JCGenericEvents.Inst().IncreaseUserFurthestLevelRetry();
            }
        }

        /// <summary>
        /// Returns false before Start has set node; otherwise plays the named animation on the
        /// objective icon.
        /// </summary>
        public bool ChangeObjectiveSprite(string spriteName)
        {
            if (node == null)
            {
                return false;
            }
            objIcon.Play(spriteName);
            return true;
        }

        /// <summary>
        /// Same node guard; plays the three named animations on the crying cube body and eyes.
        /// </summary>
        public bool ChangeCryingCube(string cubeSprite, string leftEyeSprite, string rightEyeSprite)
        {
            if (node == null)
            {
                return false;
            }
            cryingCube.Play(cubeSprite);
            cryingLeftEye.Play(leftEyeSprite);
            cryingRightEye.Play(rightEyeSprite);
            return true;
        }

        /// <summary>
        /// Clears the video flag for any reward. Only "CompensationPack" grants the reward and
        /// hides the button; other reward types do nothing more.
        /// </summary>
        void onVideoComplete(string rewardType)
        {
            Debug.LogWarning("SummaryFailPopup.onVideoComplete");
            isPressVideoAdsAlready = false;
            switch (rewardType)
            {
                case "CompensationPack":
                    giveRewardBaseFromCondition();
                    hideVideoRewardButton();
                    break;
            }
        }

        /// <summary>
        /// Resets the layout and hides the button animation root.
        /// </summary>
        void hideVideoRewardButton()
        {
            layoutAnim.SetTrigger("ResetToNormal");

            btnWatchVideo.transform.FindChild("Anim").GetComponent<Animation>().Play("ScaleOUT");
            btnWatchVideo.transform.FindChild("Anim").gameObject.SetActive(false);
        }

        /// <summary>
        /// Defaults to "1". No gold shows Gold with "2"; otherwise no ticket shows Heart. Otherwise
        /// an available booster shows RemoveOneFruit; if none applies, the icon keeps its previous
        /// animation.
        /// </summary>
        void setupVideoRewardIcon()
        {
            videoRewardText.text = "1";
            if (UserInfoManager.UserInfo.gold == 0)
            {
                videoRewardIcon.Play("Gold");
                videoRewardText.text = "2";
            }
            else if (UserInfoManager.UserInfo.ticket == 0)
            {
                videoRewardIcon.Play("Heart");
            }
            else if (checkIsRewardConditionIsAvaliable())
            {
                videoRewardIcon.Play("RemoveOneFruit");
            }
        }

        /// <summary>
        /// Follows the same order as setupVideoRewardIcon: 2 gold added locally and requested from
        /// the server, else 1 ticket, else one RemoveOneFruit gift.
        /// </summary>
        void giveRewardBaseFromCondition()
        {
            Debug.LogWarning("SummaryFailPopup.giveRewardBaseFromCondition");
            if (UserInfoManager.UserInfo.gold == 0)
            {
                Debug.LogWarning("SummaryFailPopup.giveRewardBaseFromCondition Add Gold");
                MainLoader.Instance.Wallet.AddGold(2, Wallet.GoldChangeReason.GoldStore);
                v2.PlayerItemsManager.GetInstance().ServerRequestRewardGold(2, "VideoRewardGold");
            }
            else if (UserInfoManager.UserInfo.ticket == 0)
            {
                Debug.LogWarning("SummaryFailPopup.giveRewardBaseFromCondition Add Heart");
                UserInfoManager.UserInfo.AddTicket(1);
            }
            else if (checkIsRewardConditionIsAvaliable())
            {
                Debug.LogWarning("SummaryFailPopup.giveRewardBaseFromCondition Add Booster");
                ServerUserManager.inst.giftManager.AddGift(BoosterData.BoosterDict[BoosterTypeDef.RemoveOneFruit], null, 1);
            }
        }

        /// <summary>
        /// True whenever gold or tickets are zero. Otherwise true only if the booster unlocks
        /// before the last unlocked level; the comparison is strict, so AvailableAfterLevel 20 with
        /// last unlocked 25 gives true but with 20 gives false.
        /// </summary>
        bool checkIsRewardConditionIsAvaliable()
        {
            Booster booster = BoosterManager.inst.GetBooster(BoosterTypeDef.RemoveOneFruit);
            bool busterAvalible = booster.AvailableAfterLevel < UserInfoManager.UserInfo.GetLastUnlockedLevel();

            if (UserInfoManager.UserInfo.gold == 0 || UserInfoManager.UserInfo.ticket == 0)
            {
                return true;
            }

            return UserInfoManager.UserInfo.gold != 0 && UserInfoManager.UserInfo.ticket != 0 && busterAvalible == true;
        }
    }
}
