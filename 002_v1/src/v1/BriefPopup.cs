using System;
using System.Collections.Generic;
using UnityEngine;
using v2;
using v2.ads;

namespace v1
{
    public class BriefPopup : BaseMediumPopup
    {
        private bool validClick = true;

        public bool HasSeasonalDropItem;

        public bool IsInGame;

        // Components
        private Button buttonClose;
        private Button buttonPlay;
        private Button buttonAds;
        private List<BoosterButton> boosterButtonList;
        private Switch switchSound;
        private tk2dTextMesh titleText;
        private tk2dTextMesh objectiveText;
        private tk2dAnimatedSprite objectiveIcon;
        private int gold;
        private string param;
        private FriendPanel friendPanel;
        private PromotionEvent currentPromotion;
        private int goldUsed;
        private bool isPressVideoAdsAlready;

        private void Start()
        {
            IsInGame = SceneManager.inst.currentSceneName.Contains("GameScreen");
            JCGenericEvents.Inst().EnterPopup("BriefPopup");
            var currentLevelData = Main.inst.currentLevelData;
            var availableBoosters = BoosterManager.inst.GetAvailableBooster(currentLevelData.objective, currentLevelData.constraint, BoosterUsageTypeDef.StartGame);
            setupPromotions();
            prepareInput();
            if (currentLevelData.id < UserInfo.GATE_LEVEL_ID) setupFriendPanels();
            setupButtons(availableBoosters);
            addWatchAdsButton();
            setupDisplayText(currentLevelData);
            setupStars(currentLevelData);
            setupHighScore(currentLevelData);
            setObjectiveIcon();
            if (SeasonalEventManager.GetInstance().IsUserInSeasonalEvent || ServerUserManager.inst.giftManager.GetGiftCount(BoosterData.BoosterDict[BoosterTypeDef.MoreConstraintOne], currentLevelData.id) <= 0)
                node.Find("ExtraIcon").localScale = Vector3.zero;
            if (currentLevelData.constraint == LevelData.CONSTRAINT.TimeAttack) node.Find("ExtraIcon").GetComponent<tk2dAnimatedSprite>().Play("time");
            UpdateCost();
            toShow = true;
            SceneStateManager.SetCurrentSceneState(SceneStateManager.SceneStateType.BriefingScene);
            MainLoader.Instance.Wallet.Register(updateGoldText);

            //inGameBooster
            LoadBoosterSettings();
        }

        private void SpawnWatchAdsConfirmationPopup()
        {

            JCGenericEvents.Inst().CustEvents.ScoreMultiplierAds(JCCustomEvents.ScoreMultiplierType.Select);
            var messagePopup = (GenericMessagePopup)PopupManager.inst.SpawnPopup(POPUP_TYPE.GenericMessagePopup_WatchAdsConfirmation, "");
            messagePopup.SetDescriptionText(Localization.res.GOOGLEPLAY_WatchAdsConfirmation_Description);
            messagePopup.SetCloseButtonText(Localization.res.GOOGLEPLAY_WatchAdsConfirmation_NoBonus);
            messagePopup.SetOKButtonText(Localization.res.GOOGLEPLAY_WatchAdsConfirmation_Bonus);
            messagePopup.SetupOKButtonCallback(OnClickWatchAdsOkButton);
            messagePopup.SetupCloseButtonCallback(() =>
            {
                JCGenericEvents.Inst().CustEvents.ScoreMultiplierAds(JCCustomEvents.ScoreMultiplierType.Decline);
                return true;
            });
        }

        private bool OnClickWatchAdsOkButton()
        {
            JCGenericEvents.Inst().CustEvents.ScoreMultiplierAds(JCCustomEvents.ScoreMultiplierType.Accepted);
            v2.ads.AdsManager.ShowVideoAds("BriefPopup");
            return true;
        }

        private bool IsScoreMultiplierAvailable()
        {
            var currentLevelData = Main.inst.currentLevelData;
            return currentLevelData.objective != LevelData.OBJECTIVE.ReachScore
                && (currentLevelData.id > 10 || SeasonalEventManager.GetInstance().IsUserInSeasonalEvent)
                && currentLevelData.id < UserInfo.GATE_LEVEL_ID
                && !TutorialManager.inst.HasTutorial(currentLevelData.id)
                && UserInfoManager.UserInfo.Ticket > 0
                && !GameSceeneManager.checkTodisplayBoosterTutorial(false);
        }

        private void hideVideoRewardButton()
        {
            buttonAds.gameObject.SetActive(false);
        }

        private void onVideoComplete(string rewardType)
        {
            UnityEngine.Debug.Log("BriefPopup.onVideoComplete");
            this.isPressVideoAdsAlready = false;
            switch (rewardType) {
                case "ScoreMultiplier":
                    JCGenericEvents.Inst().CustEvents.ScoreMultiplierAds(JCCustomEvents.ScoreMultiplierType.Finished);
                    addScoreMultiplier();
                    hideVideoRewardButton();
                    break;
            }
        }

        private void addScoreMultiplier()
        {
            GameSceeneManager.hasScoreMultiplier = true;
            PlayLevel();
        }

        public override void DespawnPopup()
        {
            if (!IsInGame)
            {
                SceneManager.inst.currentScene.GetComponent<AbstractLevelSelect>().HilightPanel(false);
            }

            AdsManager.OnReceiveReward -= this.onVideoComplete;
            base.DespawnPopup();
        }

        private void setObjectiveIcon()
        {
            objectiveIcon = node.Find("ObjectiveIcon").GetComponent<tk2dAnimatedSprite>();
            switch (Main.inst.currentLevelData.objective)
            {
                case LevelData.OBJECTIVE.DestroyGel:
                    Localization.setLocalizeText(node, "ObjectiveText", Localization.res.Sand.ToUpper());
                    objectiveIcon.Play("sand");
                    break;

                case LevelData.OBJECTIVE.DropToBottom:
                    Localization.setLocalizeText(node, "ObjectiveText", Localization.res.GENERIC_DropItem.ToUpper());
                    if (this.HasSeasonalDropItem && SeasonalEventManager.GetInstance().IsUserInSeasonalEvent)
                    {
                        objectiveIcon.Play("SeasonalDropItem");
                    }
                    else 
                    {
                        objectiveIcon.Play(Main.inst.currentLevelData.targetType[0].ToString());
                    }
                    break;

                case LevelData.OBJECTIVE.DestroyCube:
                    Localization.setLocalizeText(node, "ObjectiveText", Localization.res.GENERIC_Collect.ToUpper());
                    objectiveIcon.Play(Main.inst.currentLevelData.targetType[0].ToString());
                    break;

                case LevelData.OBJECTIVE.ReachScore:
                    if (Main.inst.currentLevelData.constraint == LevelData.CONSTRAINT.StepLimit)
                    {
                        Localization.setLocalizeText(node, "ObjectiveText", Localization.res.Score.ToUpper());
                    }
                    else
                    {
                        Localization.setLocalizeText(node, "ObjectiveText", Localization.res.TimeRemain.ToUpper());
                    }
                    objectiveIcon.Play(Main.inst.currentLevelData.constraint == LevelData.CONSTRAINT.StepLimit ? "star" : "Timer");
                    break;

                case LevelData.OBJECTIVE.ChainLink:
                    Localization.setLocalizeText(node, "ObjectiveText", Localization.res.GENERIC_Link.ToUpper());
                    objectiveIcon.Play(GameSceeneManager.ChainLinkObjectiveSprite);
                    break;

                case LevelData.OBJECTIVE.DefeatBoss:
                    Localization.setLocalizeText(node, "ObjectiveText", Localization.res.GENERIC_Boss.ToUpper());
                    objectiveIcon.Play(GameSceeneManager.BossObjectiveSprite);
                    break;
                default:
                    break;
            }
        }

        public override void Init(string param)
        {
            base.Init(param);
            this.param = param;
        }

        private void prepareInput()
        {
            Input.ResetInputAxes();
            Input.multiTouchEnabled = false; //set to false, so multitouch => single touch, and avoid isuse when we push for botton, then another botton sucessively
            Input.ResetInputAxes();
        }

        private void setupStars(LevelData currentLevelData)
        {
            var numUnlockedStar = 0;
            if (SeasonalEventManager.GetInstance().IsUserInSeasonalEvent)
            {
                numUnlockedStar = SeasonalProgressManager.GetInstance().GetLevelStar(currentLevelData);
            }
            else
            {
                numUnlockedStar = UserInfoManager.UserInfo.GetLevelStar(currentLevelData);
            }
            var starGrp = node.Find("StarGrp");
            for (var starIndex = 1; starIndex <= numUnlockedStar; starIndex++)
            {
                var star = starGrp.Find("Star" + starIndex).GetComponent<tk2dAnimatedSprite>();
                star.Play("enable");
            }
        }

        private void OnFinishBuyGold(BoosterButton bb)
        {
            UpdateCost();
            bb.SwitchButton(this.gold, false);
            bb.DisplayUpdate();
            UpdateCost();
        }

        private void setupPromotions()
        {
            var isInPromotionTime = GoogleTime.inst.IsLocalTimeMeetPromotion();
            if (isInPromotionTime)
            {
                if (GoogleTime.LocalGoogleTime != null) this.currentPromotion = PromotionData.inst.GetPromotionEventByTime((DateTime)GoogleTime.LocalGoogleTime);
            }

            if (this.currentPromotion != null 
                && this.currentPromotion.EventName == "XMas" 
                && GoogleTime.IsCountryPass)
            {
                transform.Find("TransformNode").gameObject.SetActive(false);
                node = transform.Find("TransformNode2");
                if (node != null)
                {
                    node.gameObject.SetActive(true);
                    node.GetComponent<Animation>().Play();
                }
                else
                {
                    node = transform.Find("TransformNode");
                }
            }
            else
            {
                node = transform.Find("TransformNode");
            }
        }
        
        private void setupDisplayText(LevelData currentLevelData)
        {
            buttonPlay.SetText(Localization.res.Play.ToUpper());
            buttonAds.SetText(Localization.res.GOOGLEPLAY_WatchAds_Button.ToUpper());

            var uiLevelId = currentLevelData.id;
            if (uiLevelId < UserInfo.GATE_LEVEL_ID)
            {
                Localization.setLocalizeText(node, "Title", Localization.res.Level.ToUpper()+" "+uiLevelId);
            }
            else
            {
                Localization.setLocalizeText(node, "Title", Localization.res.GateLevel.ToUpper());
            }
            Localization.setLocalizeText(node, "Text1", Localization.res.Target.ToUpper());
        }

        private void setupHighScore(LevelData currentLevelData)
        {
            int highScore = 0;
            if (SeasonalEventManager.GetInstance().IsUserInSeasonalEvent)
            {
                highScore = SeasonalProgressManager.GetInstance().GetLevelHighScore(currentLevelData.id);
            }
            else
            {
                highScore = UserInfoManager.UserInfo.GetLevelHighScore(currentLevelData.id);
            }

            var scoreTextmesh = node.Find("TargetScore").gameObject.GetComponent<tk2dTextMesh>();
            scoreTextmesh.text = ( highScore > currentLevelData.scoreTarget[0] ? highScore : currentLevelData.scoreTarget[0] ).ToString("N0", Localization.ci);
            scoreTextmesh.Commit();
        }
        
        private void setupFriendPanels()
        {
            var botNodeTransform = transform.Find("BotNode");

            if(subNode == null)
            {               
                var FriendPanelPrefab = Resources.Load("Templates/FriendPanelPrefab", typeof(Transform)) as Transform;
                subNode = Instantiate(FriendPanelPrefab);
                subNode.parent = botNodeTransform; 
                subNode.localPosition = new Vector3(0, -1200, 0);
                subNode.localEulerAngles = Vector3.zero;
                subNode.localScale = Vector3.one;
            }

            friendPanel = subNode.GetComponent<FriendPanel>();
            friendPanel.LoginSuccessEvent = LoginSuccess;
            friendPanel.setSpawnOrigin(JuiceCubesAnalytic.FromScreen.LevelBrief);
        }

        private void setupButtons(List<BoosterTypeDef> availableBoosters)
        {
            buttonClose = node.Find("ButtonClose").gameObject.GetComponent<Button>();
            buttonPlay = node.Find("ButtonPlay").gameObject.GetComponent<Button>();
            buttonAds = node.Find("ButtonWatchAds").gameObject.GetComponent<Button>();
            this.boosterButtonList = new List<BoosterButton>();
            for(var i = 1; i <= availableBoosters.Count; i++){
                this.boosterButtonList.Add(node.Find("BoosterPanel"+i).Find("Button").GetComponent<BoosterButton>());
                boosterButtonList[i - 1].Setup(availableBoosters[i - 1], OnFinishBuyGold);
            }
            btnList.Add(buttonClose);
            btnList.Add(buttonPlay);
        }

        private void setupDummyGUI()
        {
            var topGUIDummy = transform.Find("TopGUIDummy");
            topGUIDummy.position = new Vector3(SceneManager.inst.currentScene.transform.position.x,  SceneManager.inst.currentScene.transform.position.y + Screen.height, topGUIDummy.position.z);
            topGUIDummy.localScale = new Vector3( (Main.APP_SCALE/this.transform.parent.lossyScale.x), (Main.APP_SCALE/this.transform.parent.lossyScale.y),1);
        }

        private void addWatchAdsButton()
        {
            if (AdsManager.IsVideoAdReady("BriefPopup"))
            {
                if (AdsManager.HasVideoAd || IsEditor())
                {
                    // Once however often Start runs; DespawnPopup removes it.
                    AdsManager.OnReceiveReward -= this.onVideoComplete;
                    AdsManager.OnReceiveReward += this.onVideoComplete;
                    node.Find("Bg").gameObject.GetComponent<Transform>().localPosition = new Vector3(0, 110.2f, 1);
                    node.Find("Bg").gameObject.GetComponent<tk2dSprite>().scale = new Vector3(1.12f, 1.30f, 1);
                    btnList.Add(buttonAds);
                    return;
                }
                AdsManager.RequestVideoAds();
            }
            hideVideoRewardButton();
            node.Find("Bg").gameObject.GetComponent<Transform>().localPosition = new Vector3(0, 148, 1);
            node.Find("Bg").gameObject.GetComponent<tk2dSprite>().scale = new Vector3(1.12f, 1.15f, 1);
        }

        private int getGold()
        {
            return UserInfoManager.UserInfo.gold;
        }

        private void LoadBoosterSettings()
        {
            if (UserInfoManager.UserInfo.levelId != BoosterManager.inst.PreBoostersLevel) return;
            if (BoosterManager.inst.PreBoosters.Count > 0)
            {
                foreach (BoosterButton bb in boosterButtonList)
                    if (BoosterManager.inst.PreBoosters.Contains(bb.getBoosterType()))
                        if (getGold() >= bb.GetCost())
                        {
                            bb.SwitchButton(this.gold, true);
                            UpdateCost();
        }
            }
        }

        private void SaveBoosterSettings()
        {
            BoosterManager.inst.PreBoosters.Clear();
            foreach (var bb in boosterButtonList)
                if (bb.getBoosterType() != BoosterTypeDef.FreezeTime)
                    if (bb.Selected)
                        BoosterManager.inst.PreBoosters.Add(bb.getBoosterType());
            BoosterManager.inst.PreBoostersLevel = UserInfoManager.UserInfo.levelId;
        }

        public void LoginSuccess(String message)
        {
            Start();
        }

        private void UpdateCost(String param = "")
        {
            gold = getGold();
            foreach (var bb in boosterButtonList)
                gold -= bb.GetCurrentCost();
            foreach (var bb in boosterButtonList)
                bb.DisplayUpdate();
        }

        private void updateGoldText(int balance, int addition, Wallet.GoldChangeReason reason)
        {
            UpdateCost();
        }

        public override bool ProcessInput(bool pressed, bool hold, bool released, Ray ray)
        {
            if (toDestroy)
            {
                return false;
            }

            if(friendPanel != null && friendPanel.IsLoggingIn){
                return false;
            }

            if ( buttonPlay != null && this.validClick && buttonPlay.ProcessInput (pressed, hold, released, ray)) {
                PlayLevel();
                return true;
            } else if ( buttonClose != null && buttonClose.ProcessInput(pressed, hold, released, ray)) {
                SaveBoosterSettings();
                PopupManager.inst.DespawnPopup(this,false,false);
                SceneStateManager.SwitchToPreviousScene();
                foreach (var bb in boosterButtonList)
                    if (bb.Selected)
                        if (bb.getBoosterType() != BoosterTypeDef.FreezeTime)
                        {
                            bb.SwitchButton(this.gold, true);
                            UpdateCost();
                        }
                if(IsInGame){
                    if(SeasonalEventManager.GetInstance().IsUserInSeasonalEvent
                        && SeasonalEventManager.GetInstance().HasMap)
                    {
                        SceneManager.inst.LoadSceneWithDifferentBackground(SeasonalEventManager.GetInstance().CurrentSeasonalEvent.SceneName, SeasonalEventManager.GetInstance().CurrentSeasonalEvent.BackgroundPrefab, false, false);
                    }
                    else
                    {
                        SceneManager.inst.LoadScene("LevelSelect");
                    }
                }else{
                    Input.multiTouchEnabled = true;
                }
                return true;
            }else{
                foreach(var bb in boosterButtonList){
                    int infoInput = bb.InfoButton.ProcessInputInt(pressed, hold, released, ray);
                    if(infoInput == 1){
                        bb.ShowInfo(this.gold, this.UpdateCost);
                        return true;
                    }else if(infoInput == 2){
                        return false;
                    }

                    if ( bb != null && bb.ProcessInput(pressed, hold, released, ray))
                    {
                        bb.SwitchButton(this.gold, true);
                        JuiceCubesAnalytic.GetInstance().BoosterItemInGamePurchase(Main.inst.currentLevelData.id, bb.getBoosterType().ToString(), true);
                        UpdateCost();
                        return true;
                    }
                }
                if (buttonAds != null && buttonAds.ProcessInput (pressed, hold, released, ray) && !this.isPressVideoAdsAlready)
                {
                    SpawnWatchAdsConfirmationPopup();
                    return true;
                }
            }
            if (friendPanel != null)
            {
                return friendPanel.ProcessInput (pressed, hold, released, ray);
            }
            else
            {
                return false;
            }
        }

        private void OnDestroy()
        {
            MainLoader.Instance.Wallet.Unregister(updateGoldText);
        }

        protected override void CheckSceneStateMessage()
        {
            var messageList = SceneStateManager.GetMessageDataListForThisDestination(MessageDefinition.BRIEF_POPUP);
            if (messageList != null && messageList.Count > 0)
            {
                foreach (var message in messageList)
                {
                    if (message.EventType == (int)JCCustomEvents.DisplayType.Despawn)
                    {
                        PopupManager.inst.DespawnPopup(this, false, true);
                        SceneStateManager.SwitchToPreviousScene();
                        
                        if (!IsInGame)
                        {
                            Input.multiTouchEnabled = true;
                        }
                        else if (SeasonalEventManager.GetInstance().IsUserInSeasonalEvent
                                && SeasonalEventManager.GetInstance().HasMap) 
                        {
                                SceneManager.inst.LoadSceneWithDifferentBackground(SeasonalEventManager.GetInstance().CurrentSeasonalEvent.SceneName, SeasonalEventManager.GetInstance().CurrentSeasonalEvent.BackgroundPrefab, false, false);
                        }
                        else
                        {
                            SceneManager.inst.LoadScene("LevelSelect", isAdditive: false);
                        }
                    }
                    else if (message.EventType == (int)JCCustomEvents.DisplayType.Spawn)
                    {
                       PopupManager.inst.SpawnPopup(POPUP_TYPE.InfoPopup, "");
                    }
                    else if (message.EventType == (int)JCCustomEvents.DisplayType.Close)
                    {
                        if (SeasonalEventManager.GetInstance().IsUserInSeasonalEvent
                                && SeasonalEventManager.GetInstance().HasMap) 
                        {
                            SceneManager.inst.LoadSceneWithDifferentBackground(SeasonalEventManager.GetInstance().CurrentSeasonalEvent.SceneName, SeasonalEventManager.GetInstance().CurrentSeasonalEvent.BackgroundPrefab, false, false);
                        }
                        else
                        {
                            SceneManager.inst.LoadScene("LevelSelect", isAdditive: false);
                        }
                    }
                }
                SceneStateManager.ClearMessageDataFromDestination(MessageDefinition.BRIEF_POPUP);
            } 
        }

        public override void Update()
        {
            base.Update();
        }

        public override void ReStartPopup()
        {
            this.Start();
            if (friendPanel != null)
            {
                friendPanel.ReStartPopup();
            }
        }
        
        private string SmallCapsFirstLetter(string str)
        {
            if (!string.IsNullOrEmpty(str))
            {
                if (str.Length > 1)
                    return string.Join(String.Empty,
                                       new String[] { str.Substring(0, 1).ToLower(), str.Substring(1, str.Length - 1) }
                    );
                return str.ToLower();
            }
            return str;
        }

        private void PlayLevel()
        {
           var param = SceneManager.inst.currentSceneName.Contains("GameScreen") ? "GameScene" : "MapScene";
           int ticket = UserInfoManager.UserInfo.Ticket;
           if (ticket > 0)
           {
               this.SaveBoosterSettings();
               this.goldUsed = 0;
               JuiceCubesAnalytic.GetInstance().StartBriefingScreen(Main.inst.currentLevelData.id);
                if (UserInfoManager.UserInfo.IsTicketFull())
                    UserInfoManager.UserInfo.lastPlayTime = DateTime.Now.ToFileTime();
               UserInfoManager.UserInfo.Ticket--;
               if (SeasonalEventManager.GetInstance().IsUserInSeasonalEvent)
               {
                   SeasonalProgressManager.GetInstance().InscreaseLevelPlayCount(UserInfoManager.UserInfo.levelId);
               }
               else
               {
                   UserInfoManager.UserInfo.InscreaseLevelPlayCount(UserInfoManager.UserInfo.levelId);
               }

               var boostersUsedList = new List<string>();

               foreach (BoosterButton bb in boosterButtonList)
               {
                   if (bb.Selected
                       && bb.getBoosterType() != BoosterTypeDef.FreezeTime
                       && BoosterData.BoosterDict.ContainsKey(bb.getBoosterType()))
                   {
                       var gift = ServerUserManager.inst.giftManager.UseGift(BoosterData.BoosterDict[bb.getBoosterType()], null, 1);
                       if (!gift)
                       {
                           BoosterManager.inst.GetBoosterAnalyticEvent(bb.getBoosterType(), JCCustomEvents.BoosterFromScreenType.STARTGAME, Main.inst.currentLevelData);
                           boostersUsedList.Add(SmallCapsFirstLetter(bb.getBoosterType().ToString()));
                           MainLoader.Instance.Wallet.SpendGold(bb.GetCost(), bb.getBoosterType().ToString(), Wallet.GoldChangeReason.DefaultSpend);
                           this.goldUsed += bb.GetCost();
                       }
                       BoosterManager.inst.UseBoosterAnalyticEvent(bb.getBoosterType(), Main.inst.currentLevelData);
                   }
               }

               if (boostersUsedList.Count > 0)
               {
                   v2.ItemTransactionReporter.GetInstance().ReportItemTransaction<string>(
                                ItemTransactionReporter.ItemType.InGameBooster,
                                boostersUsedList.ToArray()
                   );
               }
               if (this.goldUsed == 0)
               {
                   UserInfoManager.Save();
               }

               PopupManager.inst.DespawnPopup(this, false, false);
               this.validClick = false;
               JuiceCubesAnalytic.GetInstance().setGoldSpentBeforeStartLevel(this.goldUsed);                
               if (SeasonalEventManager.GetInstance().IsUserInSeasonalEvent)
               {
                   SceneManager.inst.LoadSceneWithDifferentBackground("GameScreen", SeasonalEventManager.GetInstance().CurrentSeasonalEvent.BackgroundPrefab, false, false);
               } else {
                   SceneManager.inst.LoadScene("GameScreen", isAdditive: false);
               }
           } else
           {
               // clean the booster select list, cause player cant start level with out ticket!
               foreach (BoosterButton bb in boosterButtonList)
                   if (bb.getBoosterType() != BoosterTypeDef.FreezeTime)
                       bb.Selected = false;
               UpdateCost();
               PopupManager.inst.SpawnPopup(POPUP_TYPE.NoTicketPopup, param, this.UpdateCost);
            }
        }
        private bool IsEditor()
        {
        #if UNITY_EDITOR
            return true;
        #else
            return false;
        #endif
        }
    }
}
