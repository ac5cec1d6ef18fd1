using System.Collections.Generic;
using UnityEngine;

namespace v1
{
	/// <summary>
	/// Tells that talking to the server failed: the message it is spawned with, or the default retry
	/// text. OK or the back key (LoginFailScene sends to ERROR_POPUP) closes it.
	/// </summary>
	public class ErrorPopup : BaseBigPopup
	{
		Button buttonOK;

		public override void Start()
		{
			node = transform.Find("TransformNode");
			buttonOK = node.Find("ButtonOK").GetComponent<Button>();
			buttonOK.SetText(Localization.res.OK.ToUpper());
			Localization.setLocalizeText(node, "Title", Localization.res.ServerDownTitle.ToUpper());
			Localization.setLocalizeText(node, "Text", string.IsNullOrEmpty(param) ? Localization.res.ErrorWarningRetry : param);
			btnList.Add(buttonOK);
			toShow = true;
			SceneStateManager.SetCurrentSceneState(SceneStateManager.SceneStateType.LoginFailScene);
		}

		public override bool ProcessInput(bool pressed, bool hold, bool released, Ray ray)
		{
			if (!toDestroy && buttonOK != null && buttonOK.ProcessInput(pressed, hold, released, ray))
			{
				Close();
				return true;
			}
			return false;
		}

		protected override void CheckSceneStateMessage()
		{
			List<MessageData> messages = SceneStateManager.GetMessageDataListForThisDestination(MessageDefinition.ERROR_POPUP);
			if (!toDestroy && messages != null && messages.Exists(m => m.EventType == (int)SceneStateManager.SceneEvent.Close))
			{
				Close();
			}
			SceneStateManager.ClearMessageDataFromDestination(MessageDefinition.ERROR_POPUP);
		}

		private void Close()
		{
			PopupManager.inst.DespawnPopup(this);
			SceneStateManager.SwitchToPreviousScene();
		}
	}
}
