using System.Collections.Generic;
using UnityEngine;

namespace v1
{
	/// <summary>
	/// The options, which in a level are the pause screen: close (or the back key, or the second
	/// close button, the HUD's pause button) resumes play (message To = 4, Ev = 1); quit asks
	/// FailConfirmPopup ("Quit,...") whether to give the level up, and on the map leaves the game.
	/// The music and sound switches turn AudioManager's music and sound effects on and off; log
	/// out, shown while signed in, signs out of Facebook.
	/// </summary>
	public class OptionPopup : BaseMediumPopup
	{
		private Button buttonClose;
		private Button buttonQuit;
		private Button buttonLogOut;
		private Switch switchMusic;
		private Switch switchSound;
		private Button secondCloseButton;
		private bool inGame;

		public override void Start()
		{
			base.Start();
			inGame = SceneManager.inst.currentSceneName == "GameScreen";

			buttonClose = node.Find("ButtonClose").GetComponent<Button>();
			buttonQuit = node.Find("ButtonQuit").GetComponent<Button>();
			buttonLogOut = node.Find("ButtonLogOut").GetComponent<Button>();
			buttonLogOut.gameObject.SetActive(ServerUserManager.inst.IsLoggedIn);
			buttonLogOut.SetText(Localization.res.LogOut.ToUpper());
			Localization.setLocalizeText(node, "Title", (inGame ? Localization.res.OptionTitleOnMGS : Localization.res.OptionTitle).ToUpper());
			buttonQuit.SetText((inGame ? Localization.res.OptionQuitOnMGS : Localization.res.OptionQuitOnLevelSelect).ToUpper());
			switchMusic = SetupSwitch("Music", Localization.res.OptionMusic, AudioManager.inst.MusicOn);
			switchSound = SetupSwitch("Sound", Localization.res.OptionSound, AudioManager.inst.SoundOn);
			btnList.Add(buttonClose);
			btnList.Add(buttonQuit);
			if (ServerUserManager.inst.IsLoggedIn)
			{
				btnList.Add(buttonLogOut);
			}

			SceneStateManager.SetCurrentSceneState(SceneStateManager.SceneStateType.OptionScene);
		}

		/// <summary>
		/// "Music" or "Sound": its title and its switch, showing whether it is on.
		/// </summary>
		private Switch SetupSwitch(string name, string title, bool on)
		{
			Transform group = node.Find(name);
			Localization.setLocalizeText(group, "Title", title.ToUpper());
			Switch button = group.Find("Switch").GetComponent<Switch>();
			button.SetState(on ? SWITCH_STATE.ON : SWITCH_STATE.OFF);
			btnList.Add(button);
			return button;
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
			if (switchMusic != null && switchMusic.ProcessInput(pressed, hold, released, ray))
			{
				AudioManager.inst.MusicOn = switchMusic.State == SWITCH_STATE.ON;
				return true;
			}
			if (switchSound != null && switchSound.ProcessInput(pressed, hold, released, ray))
			{
				AudioManager.inst.SoundOn = switchSound.State == SWITCH_STATE.ON;
				return true;
			}
			if (buttonLogOut != null && buttonLogOut.ProcessInput(pressed, hold, released, ray))
			{
				ServerUserManager.inst.Logout();
				JuiceCubesAnalytic.GetInstance().FacebookActivity(JuiceCubesAnalytic.FromScreen.OptionScreen);
				buttonLogOut.gameObject.SetActive(false);
				return true;
			}
			if (buttonQuit != null && buttonQuit.ProcessInput(pressed, hold, released, ray))
			{
				if (!inGame)
				{
					Application.Quit();
					return true;
				}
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
