/*
 * Shows the confirmation popup for the starter pack, with one localized message and an OK button.
 * OK and close act the same way: they despawn the popup and return to the previous scene state.
 * The popup sets its own scene state on Start so that ForcePopupClose messages addressed to it can
 * close it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace v1
{
    public class StarterPackConfirmationPopup : BaseBigPopup
    {
        #region Inspecotor Variables
        [SerializeField] private Button buttonOk;
        [SerializeField] private Button buttonClose;
        #endregion

        #region MonoBehaviour

        public override void Start()
        {
            base.Start();
            SceneStateManager.SetCurrentSceneState(SceneStateManager.SceneStateType.StarterPackConfirmationPopup);

            // Looks up the node here only if the base Start left it unset, because the localized
            // text below is found beneath it.
            if (node == null)
            {
                node = transform.Find("TransformNode").transform;
            }

            buttonOk.SetText(Localization.res.OK.ToUpperInvariant());
            Localization.setLocalizeText(node, "Text", Localization.res.StarterPack_ConfirmationText.ToUpperInvariant());

        }
        #endregion

        #region Popup Interfaces
        public override bool ProcessInput(bool pressed, bool hold, bool released, Ray ray)
        {
            if (toDestroy)
                return false;

            // Despawning comes before the scene switch, and the method returns true so the input
            // goes no further.
            if (buttonOk != null && buttonOk.ProcessInput(pressed, hold, released, ray))
            {
                DespawnPopup();
                SceneStateManager.SwitchToPreviousScene();
                return true;
            }

            if (buttonClose != null && buttonClose.ProcessInput(pressed, hold, released, ray))
            {
                DespawnPopup();
                SceneStateManager.SwitchToPreviousScene();
                return true;
            }

            return false;
        }

        protected override void CheckSceneStateMessage()
        {
            List<MessageData> messageList = SceneStateManager.GetMessageDataListForThisDestination(SceneStateManager.SceneStateType.StarterPackConfirmationPopup);
            if (messageList != null && messageList.Count > 0)
            {
                foreach (MessageData message in messageList)
                {
                    if (message.EventType == (int)MessageData.MessageDataCode.ForcePopupClose)
                    {
                        PopupManager.inst.DespawnPopup(this);
                        SceneStateManager.SwitchToPreviousScene();
                    }
                }
            }
            // Clears messages for this destination on every call, even when the list was null or
            // empty.
            SceneStateManager.ClearMessageDataFromDestination(SceneStateManager.SceneStateType.StarterPackConfirmationPopup);

        }

        #endregion

    }
}
