/*
 * Shows a starter pack offer built from a SalePack: up to three reward items, a gold amount and an
 * unlimited-heart time, each in its own group that appears only when it has content. Set fills and
 * shows the groups and then runs every AutoAlignment, so Set must run before the buy button is
 * used. Buying goes through SalePack.PurchasePack and closes the popup only on success; closing
 * marks the pack as not purchased. The test fields and the run toggle let a pack be built from
 * inspector values through TestSet, which feeds Set in the same way.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using v2;

namespace v1
{
    public class StarterPackPopup : BaseBigPopup
    {
        #region Inspecotor Variables
        [SerializeField] private Button buttonBuy;
        [SerializeField] private Button buttonClose;

        [SerializeField] private Transform boosterGrp;
        [SerializeField] private Transform goldGrp;
        [SerializeField] private Transform heartGrp;

        [SerializeField] private AutoAlignment[] alignments;

        [Header("====Test====")]
        [SerializeField] private String _boosterArray;
        [SerializeField] private int _goldAmount;
        [SerializeField] private int _heartHour;

        [SerializeField] private bool run;
        #endregion

        #region Private Variables
        private SalePack salePack;

        #endregion
        #region MonoBehaviour
        public override void Start()
        {
            base.Start();
            SceneStateManager.SetCurrentSceneState(SceneStateManager.SceneStateType.StarterPackPopup);
        }

        public override void Update()
        {
            base.Update();

            // Resets run before calling TestSet, so ticking the box in the inspector builds one
            // test pack each time.
            if (run)
            {
                run = false;
                TestSet(_boosterArray, _goldAmount, _heartHour);
            }
        }
        #endregion

        #region Setup Function

        /// <summary>
        /// Every group is hidden first and then shown only if it has content, so calling Set again
        /// with another pack leaves nothing from the last one.
        /// </summary>
        public void Set(SalePack salePack)
        {
            this.salePack = salePack;

            if (node == null)
            {
                node = transform.Find("TransformNode").transform;
            }

            Localization.setLocalizeText(node, "Title", Localization.res.StarterPack_Title.ToUpperInvariant());
            Localization.setLocalizeText(node.Find("ribbon"), "Text", Localization.res.StarterPack_Ribbon.ToUpperInvariant(), true);
            node.Find("ribbon/Text_kr").gameObject.SetActive(false);

            List<Reward> rewardList = salePack.Rewards;

            // Integer division turns seconds into whole hours: 7200 gives 2, 5400 gives 1, and
            // anything under 3600 gives 0, which keeps the heart group hidden.
            int heartHours = salePack.UnlimitedHeartDuration / 3600;

            boosterGrp.gameObject.SetActive(false);
            goldGrp.gameObject.SetActive(false);
            heartGrp.gameObject.SetActive(false);

            int goldAmount = 0;

            // A null list hides the booster group; a non-null list shows it even if it only holds
            // gold, with every slot hidden.
            if (rewardList != null)
            {
                boosterGrp.gameObject.SetActive(true);

                for (int i = 0; i < 3; i++)
                {
                    boosterGrp.Find("ItemGrp/Slot" + (i + 1)).gameObject.SetActive(false);
                }

                int idx = 0;

                foreach (Reward reward in rewardList)
                {
                    if (reward.RewardType == RewardType.GOLD)
                    {
                        // Gold is not put into a slot; if the list has more than one gold reward,
                        // the last one's value is shown.
                        goldAmount = reward.Value;
                    }
                    else
                    {
                        // Non-gold rewards fill Slot1 to Slot3 in list order; any beyond the third
                        // are dropped.
                        if (idx < 3)
                        {
                            Transform slot = boosterGrp.Find("ItemGrp/Slot" + (idx + 1));
                            slot.gameObject.SetActive(true);
                            slot.Find("Sprite").GetComponent<tk2dSpriteAnimator>().Play(SeasonalUtils.GetClipString(reward.RewardType));
                            slot.Find("Amount").GetComponent<tk2dTextMesh>().text = reward.Value.ToString();
                            idx++;
                        }
                    }
                }
            }

            if (goldAmount > 0)
            {
                goldGrp.gameObject.SetActive(true);
                goldGrp.Find("Amount").GetComponent<tk2dTextMesh>().text = goldAmount.ToString();

            }

            if (heartHours > 0)
            {
                heartGrp.gameObject.SetActive(true);
                Localization.setLocalizeText(heartGrp, "Text", 
                    Localization.res.StarterPack_GetUnlimitedHearts.Replace("{0}", heartHours.ToString()).ToUpperInvariant());
                Localization.setLocalizeText(heartGrp, "Text2", Localization.res.StarterPack_UnlmitedHeartInfo.ToUpperInvariant());
            }

            // Runs last, after all groups are shown or hidden and their texts are set.
            Align();
        }

        private void TestSet(string boosterArray, int goldAmount, int heartHour)
        {
            List<Reward> rewards = new List<Reward>();

            // Enum.Parse and Int32.Parse throw on any entry that is not a RewardType name, a dash
            // and a number; an empty string also yields one empty entry that fails.
            string[] rewardStrArray = boosterArray.Split(',');

            //extract reward
            foreach (string rewardString in rewardStrArray)
            {                
                Reward reward = new Reward();
                reward.RewardType = (RewardType)Enum.Parse(typeof(RewardType), rewardString.Split('-')[0]);
                reward.Value = Int32.Parse(rewardString.Split('-')[1]);
                rewards.Add(reward);
            }

            //add Gold
            Reward goldReward = new Reward();
            goldReward.RewardType = RewardType.GOLD;
            goldReward.Value = goldAmount;
            // A gold reward is always added, even with zero, but Set shows the gold group only
            // when the amount is above zero.
            rewards.Add(goldReward);
            
            // The pack takes the unlimited-heart time in seconds.
            SalePack salePack = new SalePack("Test", "jc.hardcurrency.15", rewards, heartHour * 3600, false);
            Set(salePack);
        }

        #endregion

        #region Private Functions

        private void Align()
        {
            foreach (AutoAlignment alignment in alignments)
            {
                alignment.Align();
            }
        }

        public void SetButton(string text)
        {
            buttonBuy.SetText(text);
        }

        #endregion

        #region Popup Interfaces
        public override bool ProcessInput(bool pressed, bool hold, bool released, Ray ray)
        {
            if (toDestroy)
                return false;

            if (buttonBuy != null && buttonBuy.ProcessInput(pressed, hold, released, ray))
            {
                // The popup stays open while the purchase runs; HandlePurchaseCallback decides
                // whether it closes.
                salePack.PurchasePack(DisplayType.Value, HandlePurchaseCallback);
                return true;
            }

            if (buttonClose != null && buttonClose.ProcessInput(pressed, hold, released, ray))
            {
                // Sets the status to NotPurchased before DespawnPopup, so the base popup has it
                // when the popup goes away.
                purchaseStatus = PurchaseStatus.NotPurchased;
                DespawnPopup();
                SceneStateManager.SwitchToPreviousScene();
                return true;
            }

            return false;
        }

        private void HandlePurchaseCallback(v2.PurchaseService.PurchaseStatus status)
        {
            // Only success closes the popup; any other status leaves it open so the player can buy
            // again or close it.
            if (status == v2.PurchaseService.PurchaseStatus.Succcess)
            {
                purchaseStatus = PurchaseStatus.Purchased;
                DespawnPopup();
                SceneStateManager.SwitchToPreviousScene();
            }
        }

        protected override void CheckSceneStateMessage()
        {
            List<MessageData> messageList = SceneStateManager.GetMessageDataListForThisDestination(SceneStateManager.SceneStateType.StarterPackPopup);
            if (messageList != null && messageList.Count > 0)
            {
                foreach (MessageData message in messageList)
                {
                    // Each ForcePopupClose message despawns the popup and returns to the previous
                    // scene state, and the messages for this destination are cleared afterwards in
                    // every case.
                    if (message.EventType == (int)MessageData.MessageDataCode.ForcePopupClose)
                    {
                        PopupManager.inst.DespawnPopup(this);
                        SceneStateManager.SwitchToPreviousScene();
                    }
                }
            }
            SceneStateManager.ClearMessageDataFromDestination(SceneStateManager.SceneStateType.StarterPackPopup);

        }
        #endregion
    }
}
