/*
 * Shows a "coming soon" popup with a close button, a button that opens the configured social page
 * and records the visit, and an optional tappable text that opens a mail link. Start binds the
 * children, sets the localized texts, registers the buttons and sets the scene state. ProcessInput
 * and scene-state CLICK messages both close the popup and return to the previous scene.
 */
using UnityEngine;
using System.Collections.Generic;

namespace v1
{
    public class ComingSoonPopup : BaseBigPopup
    {
        /// <summary>
        /// This stays null when the prefab has no "Bg2" child, and ProcessInput then skips the mail
        /// link.
        /// </summary>
        private Transform mail;

        private Button buttonClose;
        private Button buttonFB;
        private tk2dTextMesh titleText;
        private tk2dTextMesh objectiveText;

        void Start()
        {
            node = transform.Find("TransformNode");

            buttonClose = node.Find("ButtonClose").gameObject.GetComponent<Button>();
            buttonFB = node.Find("ButtonFB").gameObject.GetComponent<Button>();

            buttonFB.SetText(Localization.res.FollowUsText.ToUpper());

            Localization.setLocalizeText(node, "Text", Localization.res.ComingSoonBody.ToUpper());
            Localization.setLocalizeText(node, "Title", Localization.res.ComingSoonTitle.ToUpper());

            if (node.Find("Bg2") != null)
            {
                mail = node.Find("Bg2").Find("Text2");
            }

            var level = Main.inst.currentLevelData;
            btnList.Add(buttonClose);
            btnList.Add(buttonFB);

            toShow = true;

            SceneStateManager.SetCurrentSceneState(SceneStateManager.SceneStateType.ComingSoon);
        }

        /// <summary>
        /// Returns true only when the close button or the social button consumed the input. Once
        /// toDestroy is set, all input is ignored.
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
                    return true;
                }
            }

            if (buttonFB != null)
            {
                if (buttonFB.ProcessInput(pressed, hold, released, ray))
                {
                    // The liked flag is set to true on the first tap and is never cleared here.
                    // The URL opens and the visit is recorded on every tap.
                    if (!UserInfoManager.UserInfo.facebookLiked)
                    {
                        UserInfoManager.UserInfo.facebookLiked = true;
                    }

                    Application.OpenURL(GameConfig.inst.FacebookUrl);

                    JuiceCubesAnalytic.GetInstance().VisitFacebook(JuiceCubesAnalytic.FromScreen.ComingSoonScreen);

                    return true;
                }
            }

            // The mail link opens on a press whose ray hits the text's collider. This path does
            // not count as consumed input, so the method still returns false.
            if (mail != null)
            {
                if (mail.GetComponent<Collider>().bounds.IntersectRay(ray) && pressed)
                {
                    Application.OpenURL("mailto:info@studio.example?subject=Juice%20Fruit%20Feedback");
                }
            }

            return false;
        }

        protected override void CheckSceneStateMessage()
        {
            // A CLICK closes the popup as the close button would.
            List<MessageData> messageDataList = SceneStateManager.GetMessageDataListForThisDestination(MessageDefinition.COMINGSOON_POPUP);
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

                SceneStateManager.ClearMessageDataFromDestination(MessageDefinition.COMINGSOON_POPUP);
            }
        }
    }

}
