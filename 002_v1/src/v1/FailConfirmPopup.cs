/*
 * Shows the level-failure popup: a title for the reason, one row per level objective with its
 * progress and a tick or cross, and an offer to continue with booster icons. Init turns a
 * comma-separated parameter into the fail type and the number of objective rows, then hides all
 * rows. Start fills in the buttons, text, score row, optional sand row, target rows and booster
 * icons, and relies on the fail type and title that Init set. Update runs a nine-second countdown
 * and then reveals the rows one at a time through a coroutine. Play On either retries or buys the
 * main continue booster, with GetMore as its callback, while End or an EndGame scene message leads
 * to a bomb, boss-lose or debrief outcome.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;

namespace v1
{
    public class FailConfirmPopup : BaseMediumPopup
    {
        /// <summary>
        /// Init maps the parameter strings "Quit", "Time", "Move", "Bomb" and "Shuffle" to these
        /// values, and processEndButton passes the value's name (for example "MOVE") to the debrief
        /// popup.
        /// </summary>
        enum FailType
        {
            QUIT,
            TIME,
            MOVE,
            BOMB,
            SHUFFLE
        }

        [SerializeField]
        private Animator layoutAnimator;
        [SerializeField]
        private Transform countDownGrp;
        [SerializeField]
        private Transform objectiveHolder;

        /// <summary>
        /// The number of objective rows that activateStats reveals, from 1 to 4, set by Init from
        /// the parameter.
        /// </summary>
        private int objectiveCount;
        /// <summary>
        /// Set when the reveal coroutine starts, so Update stops the countdown and starts the
        /// coroutine only once.
        /// </summary>
        private bool isStatShown = false;
        /// <summary>
        /// Cleared while a continue booster purchase is pending and set again in GetMore, so
        /// ProcessInput ignores clicks in between.
        /// </summary>
        private bool canBeClicked = true;

        private Button buttonPlayOn;
        private Button buttonEnd;

        private tk2dTextMesh titleText;

        private BoosterTypeDef mainBoosterType; 
        private List<BoosterManager.BonusBooster> bonusBoosterList;

        private string theTitle;
        private FailType failType;
        private float elapsedTime = 0.0f;
        /// <summary>
        /// The next free objective row slot. The score row and the optional sand row each advance
        /// it before the remaining target rows are filled from it.
        /// </summary>
        private int objectiveIndex = 0;

        // Use this for initialization
        void Start()
        {
            // Needs Init to have run first: setupButtons reads failType and setupText reads
            // theTitle, and without Init they would be QUIT and null.
            LevelData levelData = Main.inst.currentLevelData;
            
            node = this.transform.Find("TransformNode");
            setupButtons(node);
            setupText(node);
            // Must come before setupSandObjective and setupRemainingObjectives, because each
            // advances objectiveIndex, which decides where the next rows start.
            setupScoreObjective(node, levelData);
            setupSandObjective(levelData);
            setupRemainingObjectives(objectiveIndex, levelData);
            setupBoosterIcon();

            if (GameSceeneManager.hasScoreMultiplier)
            {
                // Runs after setupScoreObjective because it measures the score text that method
                // has written.
                scoreMultiplier();
            }

            toShow = true;

            GUIManager.inst.UnSelectAllBooster();

            SceneStateManager.ResetSceneState();
            SceneStateManager.SetCurrentSceneState(SceneStateManager.SceneStateType.FailConfirmation);
        }


        public override void Init(string param)
        {
            base.Init(param);

            // Expects at least three comma-separated fields: fail type, objective count and target
            // count. An unknown type falls to default and leaves failType and theTitle unchanged.
            switch (param.Split(',')[0])
            {
                case "Quit":
                    failType = FailType.QUIT;
                    theTitle = Localization.res.FailQuit.ToUpper();
                    break;
                case "Move":
                    failType = FailType.MOVE;
                    theTitle = Localization.res.FailMove.ToUpper();
                    break;
                case "Time":
                    failType = FailType.TIME;
                    theTitle = Localization.res.FailTime.ToUpper();
                    break;
                case "Bomb":
                    failType = FailType.BOMB;
                    theTitle = Localization.res.FailBomb.ToUpper();
                    break;
                case "Shuffle":
                    failType = FailType.SHUFFLE;
                    theTitle = Localization.res.FailShuffle.ToUpper();
                    break;
                default:
                    break;
            }

            int scoreObjective = int.Parse(param.Split(',')[1]);
            
            // A positive target count adds one row to the layout. For example, "Move,1,3" gives 1
            // + 1 = 2, which selects "3Objectives" with three rows.
            int targetCount = int.Parse(param.Split(',')[2]);
            if (targetCount > 0)
            {
                scoreObjective++;               
            }
            
            // Values of 3 or more all map to the four-row layout, so objectiveCount never goes
            // above 4.
            if (scoreObjective == 0)
            {
                layoutAnimator.SetTrigger("1Objectives");
                objectiveCount = 1;
            }
            else if (scoreObjective == 1)
            {
                layoutAnimator.SetTrigger("2Objectives");
                objectiveCount = 2;
            }
            else if (scoreObjective == 2)
            {
                layoutAnimator.SetTrigger("3Objectives");
                objectiveCount = 3;
            }
            else
            {
                layoutAnimator.SetTrigger("4Objectives");
                objectiveCount = 4;
            }

            // All rows start hidden. activateStats shows the first objectiveCount of them after
            // the countdown.
            deactivateStats();
        }

        /// <summary>
        /// Checks rows Objective1 to Objective4 and swaps the first "Objective" sprite whose
        /// current name equals oldSprite. Returns false if no row matches, and rows missing from
        /// the hierarchy are skipped.
        /// </summary>
        public bool ChangeSprite(string oldSprite, string newSprite)
        {
            bool isFound = false;
			for (int i = 0; i <= 3; i++)
			{
				Transform objectiveRow = node.Find("ObjectiveHolder/Objective" + (i+1)); 
				if (objectiveRow != null)
				{
					tk2dSpriteAnimator anim = objectiveRow.Find("Objective").GetComponent<tk2dSpriteAnimator>(); 
                    Debug.Log(anim.Sprite.CurrentSprite.name);

 					if (anim.Sprite.CurrentSprite.name == oldSprite)
					{
                        anim.Play(newSprite);
						isFound = true;
						break;
					}
				}
			}

			return isFound;
        }

        private void scoreMultiplier()
        {
            // Places the ad icon to the right of the score text. For example, text at x 100 that
            // is 200 wide puts the icon at x 330 and 20 units higher, at z -1.
            node.Find("ObjectiveHolder/Objective1/WatchAdsIcon").gameObject.SetActive(true);

            string scoreText = node.Find("ObjectiveHolder/Objective1/Text").GetComponent<tk2dTextMesh>().text;
            float textWidth = node.Find("ObjectiveHolder/Objective1/Text").GetComponent<tk2dTextMesh>().GetEstimatedMeshBoundsForString(scoreText).size.x;
            float positionX = node.Find("ObjectiveHolder/Objective1/Text").GetComponent<tk2dTextMesh>().transform.localPosition.x;
            float positionY = node.Find("ObjectiveHolder/Objective1/Text").GetComponent<tk2dTextMesh>().transform.localPosition.y;
            node.Find("ObjectiveHolder/Objective1/WatchAdsIcon").localPosition = new Vector3(positionX + textWidth + 30f, positionY + 20f, (0-1));
        }

        private void setupButtons(Transform node)
        {

            buttonPlayOn = node.Find("Panel1/ButtonContinue").gameObject.GetComponent<Button>();           
            buttonEnd = node.Find("Panel1/ButtonEnd").gameObject.GetComponent<Button>();
            

            buttonPlayOn.SetText(Localization.res.PLayOn.ToUpper());            
            buttonEnd.SetText(Localization.res.GiveUp.ToUpper());
            

            // End is always registered in btnList, but Play On is registered only for non-shuffle
            // failures.
            btnList.Add(buttonEnd);
            if (failType != FailType.SHUFFLE)
            {
                btnList.Add(buttonPlayOn);
            }

        }

        private void setupText(Transform node)
        {
            Localization.setLocalizeText(node.Find("TitleHolder"), "Title", theTitle);
            Localization.setLocalizeText(node.Find("CountDownGrp").transform, "Text", Localization.res.ContinuePlaying.ToUpper());
            Localization.setLocalizeText(node.Find("TitleHolder"), "Text", Localization.res.FailProgress.ToUpper() + " :");
        }
        

        private void setupScoreObjective(Transform node, LevelData levelData)
        {
            Transform holder = node.Find("ObjectiveHolder/Objective1");            
            tk2dTextMesh text = holder.Find("Text").GetComponent<tk2dTextMesh>();
            // Formats score and target with thousands grouping in the localization culture, such
            // as "12,345 / 20,000" where the culture uses commas.
            text.text = GameSceeneManager.Score.ToString("N0", Localization.ci) + " / " + levelData.scoreTarget[0].ToString("N0", Localization.ci);
            text.Commit();

            // CheckBox Update
            tk2dSpriteAnimator anim = holder.Find("CheckBox").GetComponent<tk2dSpriteAnimator>();
            // Reaching the target exactly counts as met and plays the tick. Anything lower plays
            // the cross.
            if (GameSceeneManager.Score >= levelData.scoreTarget[0])
            {
                anim.Play("enable");       
            }
            else
            {                
                anim.Play("disablecross");
            }

            ++objectiveIndex;
        }

        private void setupSandObjective(LevelData levelData)
        {
            // Only obstacle-clearing levels use the second row for sand. Other levels leave
            // objectiveIndex at 1 so target rows start at Objective2.
            if (levelData.objective == LevelData.OBJECTIVE.ClearObstacle)
            {
                Transform holder = node.Find("ObjectiveHolder/Objective2");
                tk2dTextMesh text = holder.Find("Text").GetComponent<tk2dTextMesh>();
                tk2dSpriteAnimator characterAnim = holder.Find("Objective").GetComponent<tk2dSpriteAnimator>();

                // Shows cleared out of total. For example, a maximum of 10 with 3 left displays "7
                // / 10".
                text.text = (GameSceeneManager.JellyMaxCount - GameSceeneManager.JellyCount) + " / " + GameSceeneManager.JellyMaxCount;

                // CheckBox Update
                tk2dSpriteAnimator anim = holder.Find("CheckBox").GetComponent<tk2dSpriteAnimator>();
                characterAnim.Play("sand");
                if (GameSceeneManager.JellyCount <= 0)
                {
                    anim.Play("enable");                    
                }
                else
                {
                    anim.Play("disablecross");
                }

                text.Commit();

                ++objectiveIndex;
            }
        }

        private void setupBoosterIcon()
        {
            // The main continue booster is always slot 1: extra moves on move-limited levels and
            // extra seconds otherwise.
            mainBoosterType = Main.inst.currentLevelData.constraint == LevelData.CONSTRAINT.Move ? BoosterTypeDef.FiveMoreMove : BoosterTypeDef.TenMoreSecond;
            // The bonus boosters depend on RetryNumber, which GetMore increments after each
            // successful continue, so the offer can change between retries.
            bonusBoosterList = BoosterManager.inst.GetBonusContinueBooster(GameSceeneManager.inst.RetryNumber);
            int totalBooster = 1 + bonusBoosterList.Count;
            layoutAnimator.SetTrigger(totalBooster + "Boosters");

            // Slot i above 1 shows bonusBoosterList[i - 2]. With two bonuses the trigger is
            // "3Boosters", and slots 2 and 3 take list entries 0 and 1.
            for (int i = 1; i <= totalBooster; ++i)
            {
                tk2dSpriteAnimator boosterAnimator = node.Find("Panel1/Booster" + i + "/Icon").GetComponent<tk2dSpriteAnimator>();
                Transform quantityHolder = node.Find("Panel1/Booster" + i + "/QuantityHolder");
                if (i == 1)
                {
                    boosterAnimator.Play(mainBoosterType.ToString());
                    quantityHolder.gameObject.SetActive(false);
                }
                else if (i > 1)
                {
                    boosterAnimator.Play(bonusBoosterList[i - 2].boosterType.ToString());
                    int quantity = bonusBoosterList[i - 2].boosterQuantity;
                    // A quantity of one or less hides the count label, so only multiples show a
                    // number.
                    if (quantity <= 1)
                    {
                        quantityHolder.gameObject.SetActive(false);
                    }
                    else
                    {
                        quantityHolder.Find("Text").GetComponent<tk2dTextMesh>().text = quantity.ToString();
                    }
                }

                // Shuffle failures offer no booster, so every slot's icon and count are hidden.
                if (failType == FailType.SHUFFLE)
                {
                    boosterAnimator.gameObject.SetActive(false);
                    quantityHolder.gameObject.SetActive(false);
                }
            }
        }

        private void setupRemainingObjectives(int index, LevelData levelData)
        {
            // Row i + 1 shows target i - 1. Starting at index 1 with two targets fills Objective2
            // and Objective3 from targets 0 and 1. Rows absent from the hierarchy are skipped by
            // the null check.
            for (int i = index; i <= GameSceeneManager.GameTarget.Count; ++i)
            {
                Transform holder = node.Find("ObjectiveHolder/Objective" + (i + 1));
                if (holder != null)
                {
                    tk2dTextMesh text = holder.Find("Text").GetComponent<tk2dTextMesh>();
                    tk2dSpriteAnimator characterAnim = holder.Find("Objective").GetComponent<tk2dSpriteAnimator>();
                    tk2dSpriteAnimator anim = holder.Find("CheckBox").GetComponent<tk2dSpriteAnimator>();

                    if (Main.inst.currentLevelData.objective != LevelData.OBJECTIVE.DefeatBoss)
                    {
                        text.text = GameSceeneManager.GameTarget[i - 1] + " / " + levelData.targetNumber[i-1];
                    }
                    else
                    {
                        // Boss levels show only whether the target was fully reached: the boolean
                        // becomes 1 or 0, giving "1/1" or "0/1".
                        text.text = System.Convert.ToInt32(GameSceeneManager.GameTarget[i - 1] == levelData.targetNumber[i-1]) + "/1";
                    }

                    if (Main.inst.currentLevelData.objective != LevelData.OBJECTIVE.ChainLink)
                    {
                        characterAnim.Play(Main.inst.currentLevelData.targetType[i - 1].ToString());
                    }
                    else
                    {
                        characterAnim.Play(GameSceeneManager.ChainLinkObjectiveSprite);
                        characterAnim.transform.Find("ChainLinkNumber").gameObject.SetActive(true);

                        tk2dTextMesh linkText = characterAnim.transform.Find("ChainLinkNumber/NumberSprite").GetComponent<tk2dTextMesh>();
                        linkText.text = Main.inst.currentLevelData.chainLinkNumber[i - 1].ToString();

                        linkText.Commit();
                    }

                    // CheckBox Update
                    if (GameSceeneManager.GameTarget[i - 1] >= levelData.targetNumber[i-1])
                    {
                        anim.Play("enable");                        
                    }
                    else
                    {
                        anim.Play("disablecross");
                    }
                    text.Commit();
                }
            }
        }
        

        // Update is called once per frame
        public override void Update()
        {
            base.Update();

            if (countDownGrp != null && !isStatShown)
            {
                elapsedTime += Time.deltaTime;

                // Counts down from 9 in whole seconds. For example, 3.7 s elapsed shows 6.
                int countdown = 9 - (int)elapsedTime;
                tk2dTextMesh text = countDownGrp.transform.Find("countnum").GetComponent<tk2dTextMesh>();
                text.text = countdown.ToString();
                text.Commit();

                // StartCoroutine runs activateStats up to its first yield straight away, so
                // isStatShown is already true on the next frame and the coroutine is not started
                // again. Shuffle failures skip the countdown on the first frame.
                if (countdown <= 0 || failType == FailType.SHUFFLE)
                {
                    StartCoroutine(activateStats());
                }
            }
        }

        private void deactivateStats()
        {
            // Hides every child of the holder, including rows beyond objectiveCount, which stay
            // hidden.
            foreach (Transform objective in objectiveHolder)
            {
                objective.gameObject.SetActive(false);
            }
        }

        private IEnumerator activateStats()
        {
            isStatShown = true;
            countDownGrp.GetComponent<Animation>().Play();

            Transform objectiveRow = null;
            // Reveals one row every 0.1 s, so four rows finish after about 0.4 s.
            for (int i = 1; i <= objectiveCount; ++i)
            {
                objectiveRow = objectiveHolder.Find("Objective" + i);
                objectiveRow.gameObject.SetActive(true);
                objectiveRow.GetComponent<Animation>().Play();
                yield return new WaitForSeconds(0.1f);
            }
        }

        private void processEndButton()
        {
            // Having no tickets left records a heart-out analytics event and clears the first-time
            // flag.
            if (UserInfoManager.UserInfo.Ticket == 0)
            {
                sendHeartOutEvent();
                if (UserInfoManager.UserInfo.isRanOutHeartFirstTime) UserInfoManager.UserInfo.isRanOutHeartFirstTime = false;
            }
            // The bomb check comes first, so a bomb ending takes precedence over the boss-lose and
            // debrief outcomes.
            if (CubeManager.inst.CheckBombGameEnd())
            {
                PopupManager.inst.DespawnPopup(this, false, true);
                MessageData data = new MessageData() { To = (int)SceneName.GamePlay, From = (int)SceneName.GameResume, EventType = (int)GamePlayScene.GameEvent.TimeBomb };
                SceneManager.inst.PushMessageData(data);
            }
            else if (Main.inst.currentLevelData.objective == LevelData.OBJECTIVE.DefeatBoss)
            {
                PopupManager.inst.DespawnPopup(this, false, true);
                MessageData data = new MessageData() { To = (int)SceneName.GamePlay, From = (int)SceneName.GameResume, EventType = (int)GamePlayScene.GameEvent.DefeatBossLose };
                SceneManager.inst.PushMessageData(data);
            }
            else
            {
                PopupManager.inst.DespawnPopup(this, false, true);
                // The fail type name is the debrief popup's parameter.
                PopupManager.inst.SpawnPopup(POPUP_TYPE.DebriefMessagePopup, failType.ToString());
            }
        }

        public override bool ProcessInput(bool pressed, bool hold, bool released, Ray ray)
        {         
			if (!canBeClicked) 
				return false;

			// Input is ignored once the popup is marked for destruction, so a late click cannot
			// trigger a second outcome.
			if (toDestroy)
                return false;

            if (buttonPlayOn != null && buttonPlayOn.ProcessInput(pressed, hold, released, ray))
            {
                // Play On                
                if (failType == FailType.QUIT || failType == FailType.SHUFFLE)
                {
                    PopupManager.inst.DespawnPopup(this, false, false);
                    MessageData data = new MessageData() { To = (int)SceneName.GamePlay, From = (int)SceneName.FailResume, EventType = (int)GamePlayScene.FailEvent.Retry };
                    SceneManager.inst.PushMessageData(data);
                }
                else
                {                                        
                    BoosterManager.inst.SelectInGameBooster(mainBoosterType);
                    BoosterManager.inst.SelectBoosterAnalyticEvent(mainBoosterType, JCCustomEvents.BoosterFromScreenType.ENDGAME, Main.inst.currentLevelData);

					if (mainBoosterType == BoosterTypeDef.FiveMoreMove)
					{
						JuiceCubesAnalytic.GetInstance().AddMovesAction(JuiceCubesAnalytic.FromScreen.LevelEndScreen, Main.inst.currentLevelData.id, true);
					}
					else if (mainBoosterType == BoosterTypeDef.TenMoreSecond)
					{
						JuiceCubesAnalytic.GetInstance().AddMovesAction(JuiceCubesAnalytic.FromScreen.LevelEndScreen, Main.inst.currentLevelData.id, true);
					}

                    // GetMore is called when the purchase finishes, and clicks stay blocked until
                    // it runs.
                    BoosterManager.inst.UseInGameBooster(mainBoosterType, GetMore, Main.inst.currentLevelData, true);
                    canBeClicked = false;
                }
                SceneStateManager.ResetSceneState();
                SceneStateManager.SetCurrentSceneState(SceneStateManager.SceneStateType.GamePlayScene);
                
                // Only Play On reports the input as handled. The End path falls through and
                // returns false.
                return true;
            }            
            else if (buttonEnd != null && buttonEnd.ProcessInput(pressed, hold, released, ray))
            {                               
                processEndButton();                
            }            

            return false;
        }

        private void sendHeartOutEvent()
        {
            int ticketCount = UserInfoManager.UserInfo.Ticket;
            if (ticketCount <= 0)
            {
                JuiceCubesAnalytic.GetInstance().HeartOut(Main.inst.currentLevelData.id);
            }
        }

        protected override void CheckSceneStateMessage()
        {
            // Drains messages addressed to the fail scene. Each EndGame message runs the same path
            // as pressing End, and the list is then cleared so nothing is handled twice.
            List<MessageData> messageList = SceneStateManager.GetMessageDataListForThisDestination((int)SceneName.GameFail);
            if (messageList != null && messageList.Count > 0)
            {
                foreach (MessageData data in messageList)
                {
                    if (data.EventType == (int)GamePlayScene.FailEvent.EndGame)
                    {
                        processEndButton();
                    }
                }
                SceneStateManager.ClearMessageDataFromDestination((int)SceneName.GameFail);
            }
        }

        public void GetMore(bool success)
        {
            // Runs whether or not the purchase succeeded. On failure the popup stays open and
            // clickable.
            BoosterManager.inst.RemoveAllInGameBooster();
            canBeClicked = true;

            if (success){
                CubeManager.inst.UpdateTimeBomb (5);

                // Adds 5 moves on move-limited levels and 60 to the constraint otherwise. The time
                // bomb counters also gain 5 in both cases.
                if (Main.inst.currentLevelData.constraint == LevelData.CONSTRAINT.Move){
					GameSceeneManager.boardManager.IncreaseGameConstraint(5);

					JuiceCubesAnalytic.GetInstance().AddMovesAction(JuiceCubesAnalytic.FromScreen.LevelEndScreen, Main.inst.currentLevelData.id, false);
                }
                else{
					GameSceeneManager.boardManager.IncreaseGameConstraint(60);

					JuiceCubesAnalytic.GetInstance().AddMovesAction(JuiceCubesAnalytic.FromScreen.LevelEndScreen, Main.inst.currentLevelData.id, false);
                }

                // The bonus boosters shown in slots 2 and up are granted as gifts only when the
                // continue succeeds.
                foreach (BoosterManager.BonusBooster booster in bonusBoosterList){
                    ServerUserManager.inst.giftManager.AddGift(BoosterData.BoosterDict [booster.boosterType], null, booster.boosterQuantity);
                }
                PopupManager.inst.DespawnPopup(this, false, false);                       
                GameSceeneManager.inst.SetOnSummaryPopup(false);
                GameSceeneManager.inst.Resume();
                SceneStateManager.SetCurrentSceneState(SceneStateManager.SceneStateType.GamePlayScene);
                GameSceeneManager.boardManager.CurrentState = BoardManager.BoardState.PlayState;
                // Resets the end-of-game delays so play resumes at once, in the PlayState set just
                // above.
                GameSceeneManager.inst.FinalDelay = 0f;
                GameSceeneManager.inst.EndGameDelay = 0f;
                GameSceeneManager.mGUIManager.UpdateBoosterAmount();
                GameSceeneManager.inst.RetryNumber++;
            }
        }
    }
}
