using System.Collections.Generic;
using UnityEngine;

namespace v1
{
	/// <summary>
	/// The options, which in a level are the pause screen: close (or the back key, or the second
	/// close button, the HUD's pause button) resumes play (message To = 4, Ev = 1); quit asks
	/// FailConfirmPopup ("Quit,...") whether to give the level up.
	/// </summary>
	public class OptionPopup : BaseMediumPopup
	{
		private Button buttonClose;
		private Button buttonQuit;
		private Button secondCloseButton;
		private bool inGame;

		public override void Start()
		{
			base.Start();
			inGame = SceneManager.inst.currentSceneName == "GameScreen";

			buttonClose = node.Find("ButtonClose").GetComponent<Button>();
			buttonQuit = node.Find("ButtonQuit").GetComponent<Button>();
			buttonQuit.gameObject.SetActive(inGame);
			Localization.setLocalizeText(node, "Title", (inGame ? Localization.res.OptionTitleOnMGS : Localization.res.OptionTitle).ToUpper());
			buttonQuit.SetText(Localization.res.OptionQuitOnMGS.ToUpper());
			btnList.Add(buttonClose);
			if (inGame)
			{
				btnList.Add(buttonQuit);
			}

			SceneStateManager.SetCurrentSceneState(SceneStateManager.SceneStateType.OptionScene);
		}

		/// <summary>
		/// A button outside the popup that closes it as its own close button does.
		/// </summary>
		public void SetupSecondCloseButton(Button button)
		{
			secondCloseButton = button;
		}

		public override bool ProcessInput(bool pressed, bool hold, bool released, Ray ray)
		{
			if (toDestroy)
			{
				return false;
			}
			if ((buttonClose != null && buttonClose.ProcessInput(pressed, hold, released, ray))
				|| (secondCloseButton != null && secondCloseButton.ProcessInput(pressed, hold, released, ray)))
			{
				Close();
				return true;
			}
			if (inGame && buttonQuit != null && buttonQuit.ProcessInput(pressed, hold, released, ray))
			{
				PopupManager.inst.DespawnPopup(this);
				PopupManager.inst.SpawnSpecialPopup(POPUP_TYPE.FailConfirmPopup, "Quit," + GameSceeneManager.GameTarget.Count + "," + GameSceeneManager.JellyMaxCount);
				return true;
			}
			return false;
		}

		protected override void CheckSceneStateMessage()
		{
			List<MessageData> messageDataList = SceneStateManager.GetMessageDataListForThisDestination(MessageDefinition.OPTION_POPUP);
			if (messageDataList != null && messageDataList.Count > 0)
			{
				foreach (MessageData messageData in messageDataList)
				{
					if (messageData.EventType == (int)SceneStateManager.SceneEvent.Close && !toDestroy)
					{
						Close();
					}
				}
				SceneStateManager.ClearMessageDataFromDestination(MessageDefinition.OPTION_POPUP);
			}
		}

		private void Close()
		{
			PopupManager.inst.DespawnPopup(this);
			if (inGame)
			{
				SceneStateManager.SetCurrentSceneState(SceneStateManager.SceneStateType.GamePlayScene);
				MessageData data = new MessageData();
				data.To = (int)SCENE_TYPE.GAME;
				data.From = MessageDefinition.OPTION_POPUP;
				data.EventType = (int)GAME_EVENT.UNPAUSE;
				SceneManager.inst.PushMessageData(data);
			}
			else
			{
				SceneStateManager.SwitchToPreviousScene();
			}
		}
	}
}
