/*
 * Shows a popup that asks the player to share a chapter event on Facebook, first checking the
 * network and server login. Init stores the popup parameter, a level id as text, which is later
 * turned into a chapter number for the share text. Pressing share runs the chain of network check,
 * then ConfirmFacebookLogin, then SuccessedConnectionCallback, which opens the share dialog;
 * onShareDialogCallback logs a completed share and closes the popup. Any connection failure goes
 * to FailedConnectionCallback. Scene-state messages addressed to ShareScene can force the popup
 * closed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace v1
{
    public class ShareEventPopup : BaseBigPopup
    {
        private Button buttonClose;
        private Button buttonShare;
        private tk2dTextMesh titleText;
        private tk2dTextMesh detailText;
        private tk2dTextMesh detailText2;
        private string message = string.Empty;

        /// <summary>
        /// Sets the scene state to ShareScene at the end; CheckSceneStateMessage reads messages for
        /// that same destination.
        /// </summary>
        void Start()
        {
            JCGenericEvents.Inst().EnterPopup("ShareEventPopup");
            node = transform.Find("TransformNode");

            buttonClose = node.Find("ButtonClose").gameObject.GetComponent<Button>();
            buttonShare = node.Find("ButtonShare").gameObject.GetComponent<Button>();
            buttonShare.SetText(Localization.res.ShareEventPopupButton.ToUpper());

            Localization.setLocalizeText(node, "Title", Localization.res.ShareEventPopupHeader.ToUpper());
            Localization.setLocalizeText(node, "Text", Localization.res.ShareEventPopupText1.ToUpper());
            Localization.setLocalizeText(node, "Text2", Localization.res.ShareEventPopupText2.ToUpper());

            // The buttons go into the base class's btnList, and toShow is set once setup is done.
            btnList.Add(buttonClose);
            btnList.Add(buttonShare);
            toShow = true;

            SceneStateManager.SetCurrentSceneState(SceneStateManager.SceneStateType.ShareScene);
        }

        public override void Init(string param)
        {
            base.Init(param);
            // This field holds the level id used for the chapter number; the message parameters of
            // the callbacks below hide it, hence this.message there.
            message = param;
        }

        public override bool ProcessInput(bool pressed, bool hold, bool released, Ray ray)
        {
            if (toDestroy)
                return false;

            // Close switches the scene state back before despawning; any other input after that is
            // ignored because the method returns at once.
            if (buttonClose != null && buttonClose.ProcessInput(pressed, hold, released, ray))
            {
                SceneStateManager.SwitchToPreviousScene();
                PopupManager.inst.DespawnPopup(this);
                return true;
            }

            if (buttonShare != null && buttonShare.ProcessInput(pressed, hold, released, ray))
            {
                // The reachability test gates the slower CheckConnection call; when it fails, only
                // a generic error popup is shown and the share popup stays open.
                if (NetworkChecker.inst.IsInternetReachable() == true)
                {
                    NetworkChecker.inst.CheckConnection(ConfirmFacebookLogin, FailedConnectionCallback);
                }
                else
                {
                    // Show error.
                    PopupManager.inst.SpawnSpecialPopup(POPUP_TYPE.ErrorPopup);
                }
                return true;
            }

            return false;
        }

        public override void DespawnPopup()
        {
            base.DespawnPopup();
            // Reports back with an empty string whenever the popup goes away, however it was
            // closed.
            if (callback != null)
                callback(string.Empty);

        }

        void onShareDialogCallback(bool success, string message)
        {
            // Only a share that went through is logged.
            if (success)
                JCGenericEvents.Inst().FBShare();
            PopupManager.inst.DespawnPopup(this);
        }

        /// <summary>
        /// Loads the server user data first when nobody is logged in, so the share step runs only
        /// after that load succeeds; if already logged in, it goes straight to the share step.
        /// </summary>
        public void ConfirmFacebookLogin(string message)
        {
            if (ServerUserManager.inst.IsLoggedIn == false)
            {
                // Login into jungle journey
                ServerUserManager.inst.LoadAllInitialServerUserData(SuccessedConnectionCallback, FailedConnectionCallback);
            }
            else
            {
                SuccessedConnectionCallback(string.Empty);
            }
        }

        public void SuccessedConnectionCallback(string message)
        {
            // Chapter number is level id minus GATE_LEVEL_ID plus one, so a level id equal to
            // GATE_LEVEL_ID gives chapter 1 and one five higher gives chapter 6; int.Parse throws
            // if Init was not given a number.
            string chapter = (Localization.res.GENERIC_Chapter.ToUpper()).Replace("{0}", "" + (int.Parse(this.message)-UserInfo.GATE_LEVEL_ID + 1));
            string name = Localization.res.ShareEventName;
            if (ServerUserManager.inst.fbUser != null)
            {
                // Without a Facebook user the [Name] placeholder stays in the text as it is.
                name = name.Replace("[Name]", ServerUserManager.inst.fbUser.FirstName);
            }
            name = name.Replace("[Chapter]", chapter);
            string caption = Localization.res.ShareEventCaption;
            caption = caption.Replace("[Chapter]", chapter);
            string description = Localization.res.ShareEventDescription;

            ((FacebookHelper)ServerUserManager.inst.SocialHelper).FacebookShareDialog(name, caption, description, onShareDialogCallback);
        }

        public void FailedConnectionCallback(string message)
        {
            // The server message becomes an error popup only when the maintenance check returns
            // false.
            if (BackendPopupChecker.CheckForMaintenanceMode(message) == false)
            {
                PopupManager.inst.SpawnPopup(POPUP_TYPE.ErrorPopup, message);
            }
        }

        protected override void CheckSceneStateMessage()
        {
            List<MessageData> messageList = SceneStateManager.GetMessageDataListForThisDestination(SceneStateManager.SceneStateType.ShareScene);
            if (messageList != null && messageList.Count > 0)
            {
                foreach (MessageData message in messageList)
                {
                    // Each ForcePopupClose message despawns the popup and switches back to the
                    // previous scene; the messages are cleared only when the list was not empty.
                    if (message.EventType == (int)MessageData.MessageDataCode.ForcePopupClose)
                    {
                        PopupManager.inst.DespawnPopup(this);
                        SceneStateManager.SwitchToPreviousScene();
                    }
                }
                SceneStateManager.ClearMessageDataFromDestination(SceneStateManager.SceneStateType.ShareScene);
            }

        }
    }
}
