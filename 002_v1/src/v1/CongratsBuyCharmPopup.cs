/*
 * Shows a confirmation popup after a charm purchase, with the charm's icon, title and description
 * and a congratulations line. Init parses the booster type from its parameter, and Start builds
 * the UI from it. Both buttons close the popup, return to the previous scene and resume the game
 * when a game scene manager exists. A scene-state CLICK message closes the popup too.
 */
using UnityEngine;
using System.Collections.Generic;

namespace v1
{
    public class CongratsBuyCharmPopup : BaseBigPopup
    {
        private Button buttonClose;
        private Button buttonOK;
        private tk2dTextMesh titleText;
        private tk2dTextMesh descriptionText;
        private tk2dTextMesh congratsText;
        private tk2dAnimatedSprite icon;

        private string param;
        private Booster booster;

        void Start()
        {
            node = transform.Find("TransformNode");

            buttonClose = node.Find("ButtonClose").gameObject.GetComponent<Button>();
            buttonOK = node.Find("ButtonOK").gameObject.GetComponent<Button>();

            buttonOK.SetText(Localization.res.RewardButton.ToUpper());

            string title = string.Empty;
            string description = string.Empty;

            // Only FreezeTime and MoreHeartSlots have title and description texts, so any other
            // type shows empty strings in those fields.
            if (booster.BoosterType == BoosterTypeDef.FreezeTime)
            {
                title = Localization.res.ShopFreezeTime.ToUpper();
                description = Localization.res.ShopFreezeTimeDesc.ToUpper();
            }
            else if (booster.BoosterType == BoosterTypeDef.MoreHeartSlots)
            {
                title = Localization.res.ShopLife.ToUpper();
                description = Localization.res.ShopLifeDesc.ToUpper();
            }


            Localization.setLocalizeText(node, "Text", description);
            Localization.setLocalizeText(node, "Text2", Localization.res.CongratsBuyCharmText.ToUpper());
            Localization.setLocalizeText(node, "Title", title);

            icon = node.Find("Booster").GetComponent<tk2dAnimatedSprite>();
            // The animation clip is looked up by the enum name, so each booster type needs a clip
            // with exactly that name.
            icon.Play(booster.BoosterType.ToString());

            btnList.Add(buttonClose);
            btnList.Add(buttonOK);
            toShow = true;

            SceneStateManager.SetCurrentSceneState(SceneStateManager.SceneStateType.BoosterExplanationScene);
        }

        /// <summary>
        /// param must be an exact BoosterTypeDef name, because Enum.Parse throws on anything else.
        /// Start relies on booster having been set here.
        /// </summary>
        public override void Init(string param)
        {
            base.Init(param);

            this.param = param;
            booster = BoosterManager.inst.GetBooster((BoosterTypeDef)System.Enum.Parse(typeof(BoosterTypeDef), param));
        }

        /// <summary>
        /// The close and OK buttons act the same way. Unlike the confirmation popup, they resume
        /// whenever a game scene manager instance exists, whatever scene is current. Once toDestroy
        /// is set, all input is ignored.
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

                    if (GameSceeneManager.inst != null)
                    {
                        GameSceeneManager.inst.Resume();
                    }

                    return true;
                }
            }

            if (buttonOK != null)
            {
                if (buttonOK.ProcessInput(pressed, hold, released, ray))
                {
                    PopupManager.inst.DespawnPopup(this);
                    SceneStateManager.SwitchToPreviousScene();

                    if (GameSceeneManager.inst != null)
                    {
                        GameSceeneManager.inst.Resume();
                    }

                    return true;
                }
            }
            return false;
        }

        protected override void CheckSceneStateMessage()
        {
            // A CLICK closes the popup and switches scenes, but unlike the buttons it does not
            // resume the game.
            List<MessageData> messageDataList = SceneStateManager.GetMessageDataListForThisDestination(MessageDefinition.CONGRATSBUYCHARM_POPUP);
            if (messageDataList != null && messageDataList.Count > 0)
            {
                foreach (MessageData messageData in messageDataList)
                {
                    if (messageData.EventType == SceneStateManager.CLICK)
                    {
                        PopupManager.inst.DespawnPopup(this);
                        SceneStateManager.SwitchToPreviousScene();
                    }
                }

                SceneStateManager.ClearMessageDataFromDestination(MessageDefinition.CONGRATSBUYCHARM_POPUP);
            }
        }
    }
}
