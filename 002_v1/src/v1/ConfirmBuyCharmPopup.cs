/*
 * Runs a confirmation popup for buying a booster or charm, with an optional toggle to activate or
 * deactivate a booster the player already has. Init splits its parameter into a booster name and
 * an optional active flag. Start may first fetch the server time to look up a running promotion,
 * then NormalStart builds the layout, price and button list. A "Valentine" promotion switches the
 * layout and halves the heart-slot price. A purchase with enough gold passes the raw parameter to
 * the callback. Otherwise the popup hands the same parameter and callback to the store popup.
 */
using UnityEngine;
using System.Collections.Generic;

namespace v1
{
    public class ConfirmBuyCharmPopup : BasePopup
    {
        private Button buttonClose;
        private Button buttonBuy;
        private Button buttonToggle;
        private tk2dTextMesh titleText;
        private tk2dTextMesh objectiveText;
        private tk2dAnimatedSprite icon;

        /// <summary>
        /// Holds the full string given to Init, including any "|" suffix. This is what the buy path
        /// passes to the callback and the store.
        /// </summary>
        private string param;
        private Booster booster;
        /// <summary>
        /// True for the FreezeTime and MoreHeartSlots charms, and it keeps the activate toggle out
        /// of the button list for them.
        /// </summary>
        private bool IsBeach;
        /// <summary>
        /// The text after "|" in the Init parameter, or empty when there was none. "True" labels
        /// the toggle Deactivate.
        /// </summary>
        private string isActive;

        private PromotionEvent currentPromotion;
        /// <summary>
        /// The price actually charged and shown. It starts at booster.Cost and is halved under the
        /// Valentine promotion for MoreHeartSlots.
        /// </summary>
        private int currentCost;

        /// <summary>
        /// Outside promotion time, or when a server time is already cached, the UI is built at
        /// once. Otherwise the time is requested, and SuccessCheckTime builds the UI later. Until
        /// then node and the buttons stay null, which the null checks in ProcessInput allow for.
        /// </summary>
        void Start()
        {
            bool isPromotionTime = GoogleTime.inst.IsLocalTimeMeetPromotion();
            if (isPromotionTime == true)
            {
                if (GoogleTime.LocalGoogleTime.HasValue == false)
                {
                    GoogleTime.inst.CheckServerTime(SuccessCheckTime);
                }
                else
                {
                    if (GoogleTime.LocalGoogleTime.HasValue)
                    {
                        currentPromotion = PromotionData.inst.GetPromotionEventByTime(GoogleTime.LocalGoogleTime.Value);
                    }

                    NormalStart();
                }
            }
            else
            {
                NormalStart();
            }
        }

        /// <summary>
        /// Ignores its flag and reads the cached time again. If a time is present, it looks up the
        /// promotion before building the UI.
        /// </summary>
        private void SuccessCheckTime(bool promotion)
        {
            if (GoogleTime.LocalGoogleTime.HasValue)
            {
                currentPromotion = PromotionData.inst.GetPromotionEventByTime(GoogleTime.LocalGoogleTime.Value);
            }
            NormalStart();
        }

        private void NormalStart()
        {
            // A "Valentine" promotion uses the alternate "TransformNode2" layout, and all lookups
            // below search under the chosen node.
            node = currentPromotion != null && currentPromotion.EventName == "Valentine"
                ? transform.Find("TransformNode2")
                : transform.Find("TransformNode");

            buttonClose = node.Find("ButtonClose").gameObject.GetComponent<Button>();
            buttonBuy = node.Find("ButtonBuy").gameObject.GetComponent<Button>();

            currentCost = booster.Cost;
            buttonBuy.SetText(currentCost.ToString());

            buttonToggle = node.Find("ButtonToggle").gameObject.GetComponent<Button>();

            string title = string.Empty;
            string description = string.Empty;

            if (booster.BoosterType == BoosterTypeDef.FreezeTime)
            {
                title = Localization.res.ShopFreezeTime.ToUpper();
                description = Localization.res.ShopFreezeTimeDesc.ToUpper();

                if (UserInfoManager.UserInfo.freezeTime == false)
                {
                    btnList.Add(buttonBuy);
                }
                IsBeach = true;
            }
            else if (booster.BoosterType == BoosterTypeDef.MoreHeartSlots)
            {
                title = Localization.res.ShopLife.ToUpper();
                description = Localization.res.ShopLifeDesc.ToUpper();

                // The original price goes on the discount label, and the button shows half of it
                // rounded down; for example, a cost of 45 becomes 22.5, which floors to 22.
                if (currentPromotion != null && currentPromotion.EventName == "Valentine")
                {
                    var textPromotion = node.Find("discount").Find("Text_promotion").GetComponent<tk2dTextMesh>();
                    textPromotion.text = booster.Cost.ToString();
                    textPromotion.Commit();
                    currentCost = Mathf.FloorToInt(booster.Cost / 2f);
                    buttonBuy.SetText(currentCost.ToString());
                }

                // The buy button is registered only when the charm is not yet owned. When it is
                // owned under the Valentine promotion, the discount label's renderers are hidden.
                if (UserInfoManager.UserInfo.moreTicket == false)
                {
                    btnList.Add(buttonBuy);
                }
                else if (currentPromotion != null && currentPromotion.EventName == "Valentine")
                {
                    HideChildren(node.Find("discount"));
                }

                IsBeach = true;
            }
            else if (booster.BoosterType == BoosterTypeDef.TenMoreSecond)
            {
                title = Localization.res.TenMoreSecondTitle.ToUpper();
                description = Localization.res.TenMoreSecondText.ToUpper();

                // For these boosters, buying is offered only when the Init parameter had no "|"
                // suffix.
                if (isActive == string.Empty)
                {
                    btnList.Add(buttonBuy);
                }
            }
            else if (booster.BoosterType == BoosterTypeDef.FiveMoreMove)
            {
                title = Localization.res.FiveMoreMoveTitle.ToUpper();
                description = Localization.res.FiveMoreMoveText.ToUpper();

                if (isActive == string.Empty)
                {
                    btnList.Add(buttonBuy);
                }
            }
            else if (booster.BoosterType == BoosterTypeDef.FiveMoreMoveInGame)
            {
                title = Localization.res.FiveMoreMoveTitle.ToUpper();
                description = Localization.res.FiveMoreMoveText.ToUpper();

                if (isActive == string.Empty)
                {
                    btnList.Add(buttonBuy);
                }
            }
            else if (booster.BoosterType == BoosterTypeDef.StartWithVHBoom)
            {
                title = Localization.res.StartWithVHBoomTitle.ToUpper();
                description = Localization.res.StartWithVHBoomText.ToUpper();

                if (isActive == string.Empty)
                {
                    btnList.Add(buttonBuy);
                }
            }
            else if (booster.BoosterType == BoosterTypeDef.StartWithColorBoom)
            {
                title = Localization.res.StartWithColorBoomTitle.ToUpper();
                description = Localization.res.StartWithColorBoomText.ToUpper();

                if (isActive == string.Empty)
                {
                    btnList.Add(buttonBuy);
                }
            }

            Localization.setLocalizeText(node, "Title", title);
            Localization.setLocalizeText(node, "Text", description);

            // The in-game five-moves booster reuses the FiveMoreMove clip. Any other type gets an
            // icon only with no promotion or an "XMas" promotion, so under "Valentine" no icon
            // clip is played here.
            if (booster.BoosterType == BoosterTypeDef.FiveMoreMoveInGame)
            {
                icon = node.Find("Booster").GetComponent<tk2dAnimatedSprite>();
                icon.Play(BoosterTypeDef.FiveMoreMove.ToString());
            }
            else if (currentPromotion == null || currentPromotion.EventName == "XMas")
            {
                icon = node.Find("Booster").GetComponent<tk2dAnimatedSprite>();
                icon.Play(booster.BoosterType.ToString());
            }

            if (isActive == "True")
            {
                buttonToggle.SetText(Localization.res.Deactivate.ToUpper());
            }
            else
            {
                buttonToggle.SetText(Localization.res.Activate.ToUpper());
            }

            btnList.Add(buttonClose);
            // The toggle is registered only for non-charm boosters whose Init parameter carried an
            // active flag, and only when the toggle component was found.
            if (IsBeach == false && isActive != string.Empty && buttonToggle == true)
            {
                btnList.Add(buttonToggle);
            }

            node.gameObject.SetActive(true);
            node.GetComponent<Animation>().Play();
            toShow = true;

            SceneStateManager.SetCurrentSceneState(SceneStateManager.SceneStateType.BoosterExplanationScene);
        }

        /// <summary>
        /// Example: "StartWithVHBoom|True" gives booster StartWithVHBoom and isActive "True", while
        /// "FreezeTime" alone leaves isActive empty. Only the name before the "|" reaches base.Init
        /// and Enum.Parse, and only the second part after a split is kept.
        /// </summary>
        public override void Init(string param)
        {
            string newParam = string.Empty;
            string newIsActive = string.Empty;

            if (param.Contains("|"))
            {
                string[] parameters = param.Split('|');

                newParam = parameters[0];
                newIsActive = parameters[1];
            }
            else
            {
                newParam = param;
            }

            base.Init(newParam);

            this.param = param;
            booster = BoosterManager.inst.GetBooster((BoosterTypeDef)System.Enum.Parse(typeof(BoosterTypeDef), newParam));
            this.isActive = newIsActive;
        }

        /// <summary>
        /// Disables the renderers of the direct children only. The objects stay active, and deeper
        /// descendants are not touched.
        /// </summary>
        void HideChildren(Transform t)
        {
            for (int i = 0; i < t.childCount; i++)
            {
                t.GetChild(i).gameObject.GetComponent<Renderer>().enabled = false;
            }
        }

        /// <summary>
        /// The close path resumes the game only when the scene switched back to is gameplay. The
        /// buy path always despawns without switching scenes. The toggle passes the current active
        /// flag to the callback.
        /// </summary>
        public override bool ProcessInput(bool pressed, bool hold, bool released, Ray ray)
        {
            if (toDestroy)
            {
                return false;
            }

            if (buttonClose != null)
            {
                if (buttonClose.ProcessInput(pressed, hold, released, ray))
                {
                    PopupManager.inst.DespawnPopup(this);
                    SceneStateManager.SwitchToPreviousScene();

                    if ((GameSceeneManager.inst != null) && (SceneStateManager.CurrentScene == SceneStateManager.SceneStateType.GamePlayScene))
                    {
                        GameSceeneManager.inst.Resume();
                    }

                    return true;
                }
            }

            if (buttonBuy != null)
            {
                if (buttonBuy.ProcessInput(pressed, hold, released, ray))
                {
                    // Affordability is judged against currentCost, so the Valentine discount
                    // applies here. The callback receives the raw parameter once and is then
                    // cleared.
                    if (UserInfoManager.UserInfo.gold >= currentCost)
                    {
                        if (callback != null)
                        {
                            callback(param);
                            callback = null;
                            FlurryGetBoosterEvent(booster.BoosterType);
                        }
                        PopupManager.inst.DespawnPopup(this);
                    }
                    else
                    {
                        // When gold is short, the store popup receives the same parameter and
                        // callback, so the store can carry the purchase on.
                        PopupManager.inst.DespawnPopup(this);
                        PopupManager.inst.SpawnPopup(POPUP_TYPE.StorePopup, param, callback);
                    }
                    return true;
                }
            }

            if (buttonToggle != null)
            {
                if (buttonToggle.ProcessInput(pressed, hold, released, ray))
                {
                    callback(isActive);
                    PopupManager.inst.DespawnPopup(this);
                    SceneStateManager.SwitchToPreviousScene();
                }
            }

            return false;
        }

        private void FlurryGetBoosterEvent(BoosterTypeDef boosterType)
        {
        }

        private void CheckSceneStateMessage()
        {
            // A CLICK behaves like the close button, including the resume.
            List<MessageData> messageDataList = SceneStateManager.GetMessageDataListForThisDestination(MessageDefinition.CONFIRMBUYCHARM_POPUP);
            if (messageDataList != null && messageDataList.Count > 0)
            {
                foreach (MessageData messageData in messageDataList)
                {
                    if (messageData.EventType == SceneStateManager.CLICK)
                    {
                        PopupManager.inst.DespawnPopup(this);
                        SceneStateManager.SwitchToPreviousScene();

                        if ((GameSceeneManager.inst != null) && (SceneStateManager.CurrentScene == SceneStateManager.SceneStateType.GamePlayScene))
                        {
                            GameSceeneManager.inst.Resume();
                        }
                    }
                }

                SceneStateManager.ClearMessageDataFromDestination(MessageDefinition.CONFIRMBUYCHARM_POPUP);
            }
        }
    }
}
