using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace v1
{
	/// <summary>
	/// Shown before play on the level just after a booster's AvailableAfterLevel: param is the
	/// booster name. OK (or the back key) closes it, runs the callback and has the game scene fly
	/// the board in (message To = 4, Ev = 9).
	/// </summary>
	public class BoosterUnlockedPopup : BaseMediumPopup
	{
		private Button buttonOK;
		private bool closed;

		public override void Start()
		{
			base.Start();
			Localization.setLocalizeText(node, "Title", Localization.res.BoosterUnlockedTitle.ToUpper());
			Localization.setLocalizeText(node, "Name", Text(param + "TitleText").ToUpper());
			Localization.setLocalizeText(node, "Text", Text(param + "Text"));
			node.Find("Icon").GetComponent<tk2dAnimatedSprite>().Play(param);

			buttonOK = node.Find("ButtonOK").GetComponent<Button>();
			buttonOK.SetText(Localization.res.OK.ToUpper());
			btnList.Add(buttonOK);

			SceneStateManager.SetCurrentSceneState(SceneStateManager.SceneStateType.BoosterUnlockedPopup);
		}

		public override bool ProcessInput(bool pressed, bool hold, bool released, Ray ray)
		{
			if (toDestroy)
			{
				return false;
			}
			if (buttonOK != null && buttonOK.ProcessInput(pressed, hold, released, ray))
			{
				Close();
				return true;
			}
			return false;
		}

		protected override void CheckSceneStateMessage()
		{
			List<MessageData> messageDataList = SceneStateManager.GetMessageDataListForThisDestination(MessageDefinition.BOOSTERUNLOCKED_POPUP);
			if (messageDataList != null && messageDataList.Count > 0)
			{
				foreach (MessageData messageData in messageDataList)
				{
					if (messageData.EventType == (int)SceneStateManager.SceneEvent.Close)
					{
						Close();
					}
				}
				SceneStateManager.ClearMessageDataFromDestination(MessageDefinition.BOOSTERUNLOCKED_POPUP);
			}
		}

		private void Close()
		{
			if (closed)
			{
				return;
			}
			closed = true;
			PopupManager.inst.DespawnPopup(this);
			if (callback != null)
			{
				callback(param);
			}
			MessageData data = new MessageData();
			data.To = (int)SCENE_TYPE.GAME;
			data.From = MessageDefinition.BOOSTERUNLOCKED_POPUP;
			data.EventType = (int)GAMESCENEMANAGER_EVENT_TYPE.FINISHBOOSTERTUTORIAL;
			SceneManager.inst.PushMessageData(data);
		}

		/// <summary>
		/// The LocalizationResources text of that name ("RemoveOneFruitTitleText").
		/// </summary>
		private static string Text(string name)
		{
			FieldInfo field = typeof(LocalizationResources).GetField(name);
			return field != null && field.FieldType == typeof(string) ? (string)field.GetValue(Localization.res) : "";
		}
	}
}
