/*
 * Shows a popup offering to email feedback, with not-now, email and close buttons. Start localizes
 * the labels, plays each button's scale-in animation and sets the scene state to the email-popup
 * state. ProcessInput tests the buttons in turn, and the first one that reports input runs its
 * action and closes the popup. Update also reads scene-state messages sent to this popup and
 * closes it on a tap-close event. Close plays the scale-out animations, despawns the popup and
 * returns to the previous scene state.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using v1;

namespace v2
{
	public class FeedbackPopup : BaseBigPopup
	{
		public Button BtnNotNow;
		public Button BtnEmailUs;
		public Button BtnClose;

		public tk2dTextMesh TextDescription;

		//-------------------------------------------------
		public override void Start()
		{
			Localization.setLocalizeText(BtnNotNow.transform.FindChild("Anim"), "Text", Localization.res.SendUsEmailPopupButtonNo.ToUpper(), false, -1);
			Localization.setLocalizeText(BtnEmailUs.transform.FindChild("Anim"), "Text", Localization.res.SendUsEmailPopupButtonYes.ToUpper(), false, -1);
			Localization.setLocalizeText(TextDescription.transform.parent, "Text", Localization.res.SendUsEmailPopupText.ToUpper(), false, -1);

			BtnNotNow.transform.FindChild("Anim").GetComponent<Animation>().Play("ScaleIN");
			BtnEmailUs.transform.FindChild("Anim").GetComponent<Animation>().Play("ScaleIN");
			BtnClose.transform.FindChild("Anim").GetComponent<Animation>().Play("ScaleIN");

			node = transform.FindChild("TransformNode");

			SceneStateManager.SetCurrentSceneState(SceneStateManager.SceneStateType.SendUsEmailPopup);
		}

		//-------------------------------------------------
		public override bool ProcessInput(bool pressed, bool hold, bool released, Ray ray)
		{
			// Input is ignored once the popup is marked for destruction, so a closing popup runs
			// no further action.
			if (toDestroy)
			{
				return false;
			}

			// Only the first button that reports input acts; close and not-now both count as
			// rating later.
			if (BtnClose.ProcessInput(pressed, hold, released, ray))
			{
				RateLater();
				Close();
				return true;
			}

			if (BtnEmailUs.ProcessInput(pressed, hold, released, ray))
			{
				EmailUs();
				Close();
				return true;
			}

			if (BtnNotNow.ProcessInput(pressed, hold, released, ray))
			{
				RateLater();
				Close();
				return true;
			}

			return false;
		}

		//-------------------------------------------------
		private void EmailUs()
		{
			string email = EscapeURL("support+JC@games.example");
			string subject = EscapeURL("Juice Cubes Suggestion");
			string body = string.Empty;
			// The body is empty, so the link ends in "&body=".
			Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);

			// Choosing to email is reported to the rate-us service as rating now.
			RateUsService.Instance.OnRateNow();
		}

		//-------------------------------------------------
		private string EscapeURL(string url)
		{
			return WWW.EscapeURL(url).Replace("+", "%20");
		}

		//-------------------------------------------------
		private void RateLater()
		{
			RateUsService.Instance.OnRateLater();
		}

		//-------------------------------------------------
		public override void Update()
		{
			base.Update();
			CheckSceneStateMessage();
		}

		//-------------------------------------------------
		private void CheckSceneStateMessage()
		{
			List<MessageData> messages = SceneStateManager.GetMessageDataListForThisDestination((int)SceneStateManager.SceneStateType.SendUsEmailPopup);
			if (messages != null && messages.Count > 0)
			{
				foreach (MessageData message in messages)
				{
					if (message.EventType == (int)SceneStateManager.EventsType.AddToScene_TapClose)
					{
						Close();
					}
				}
				// Messages are cleared after being read, so the same tap-close is not handled
				// again on the next frame.
				SceneStateManager.ClearMessageDataFromDestination((int)SceneStateManager.SceneStateType.SendUsEmailPopup);
			}
		}

		//-------------------------------------------------
		private void Close()
		{
			BtnNotNow.transform.FindChild("Anim").GetComponent<Animation>().Play("ScaleOUT");
			BtnEmailUs.transform.FindChild("Anim").GetComponent<Animation>().Play("ScaleOUT");
			BtnClose.transform.FindChild("Anim").GetComponent<Animation>().Play("ScaleOUT");

			// The popup is despawned before the previous scene state is restored, undoing the
			// state set in Start.
			PopupManager.inst.DespawnPopup(this, false, false);
			SceneStateManager.SwitchToPreviousScene();
		}
	}
}
