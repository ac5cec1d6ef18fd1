using System.Collections.Generic;
using UnityEngine;

namespace v1
{
	/// <summary>
	/// A medium popup: its panel is under "TransformNode", an extra panel under "BotNode". A plain
	/// one (texts and a close button) sets its close button and, when it sets a scene state of its
	/// own, the destination (MessageDefinition) of that state's key messages: either closes it,
	/// back to the scene state before it.
	/// </summary>
	public class BaseMediumPopup : BasePopup
	{
		public Transform subNode;

		protected Button closeButton;
		protected int closeDestination;

		public override void Start()
		{
			if (node == null)
			{
				node = transform.Find("TransformNode");
			}
			toShow = true;
		}

		/// <summary>
		/// The panel's title and text.
		/// </summary>
		protected void SetTexts(string title, string text)
		{
			Localization.setLocalizeText(node, "Title", title.ToUpper());
			Localization.setLocalizeText(node, "Text", text.ToUpper());
		}

		/// <summary>
		/// The button of that name under the panel, with its text, shown with the others.
		/// </summary>
		protected Button AddButton(string name, string text)
		{
			Button button = node.Find(name).GetComponent<Button>();
			button.SetText(text.ToUpper());
			btnList.Add(button);
			return button;
		}

		public override bool ProcessInput(bool pressed, bool hold, bool released, Ray ray)
		{
			if (toDestroy || closeButton == null || !closeButton.ProcessInput(pressed, hold, released, ray))
			{
				return false;
			}
			ClosePopup();
			return true;
		}

		protected override void CheckSceneStateMessage()
		{
			List<MessageData> messageDataList = closeDestination == 0 ? null : SceneStateManager.GetMessageDataListForThisDestination(closeDestination);
			if (messageDataList != null && messageDataList.Count > 0)
			{
				SceneStateManager.ClearMessageDataFromDestination(closeDestination);
				if (!toDestroy)
				{
					ClosePopup();
				}
			}
		}

		protected virtual void ClosePopup()
		{
			PopupManager.inst.DespawnPopup(this);
			if (closeDestination != 0)
			{
				SceneStateManager.SwitchToPreviousScene();
			}
		}
	}
}
