/*
 * A popup that asks the player to rate the app. Start sets the localized texts, plays the button
 * intro animations and records the scene state. Each button sends its decision to analytics and
 * the rating service where it applies, then closes the popup. Closing plays the exit animations,
 * despawns the popup and returns to the previous scene. A queued close message for this popup's
 * destination closes it the same way.
 */
using UnityEngine;
using v1;
using System.Collections.Generic;

namespace v2
{
		public class RateUsPopup : BaseMediumPopup
		{
				public Button BtnNoWay;
				public Button BtnAbsolutely;
				public Button BtnClose;
				
				public tk2dTextMesh TextTitle;
				public tk2dTextMesh TextDescription;

				public override void Start()
				{
						JCGenericEvents.Inst().SocialRateAppShown();
						Localization.setLocalizeText(BtnNoWay.transform.Find("Anim"), "Text", Localization.res.RateUsPopupButtonNo.ToUpper());
						Localization.setLocalizeText(BtnAbsolutely.transform.Find("Anim"), "Text", Localization.res.RateUsPopupButtonYes.ToUpper());
						Localization.setLocalizeText(TextTitle.transform.parent, "Title", Localization.res.RateUsPopupHeadline.ToUpper());
						Localization.setLocalizeText(TextDescription.transform.parent, "Text", Localization.res.RateUsPopupText.ToUpper());

						// Setup the start animation
						BtnNoWay.transform.Find("Anim").GetComponent<Animation>().Play("ScaleIN");
						BtnAbsolutely.transform.Find("Anim").GetComponent<Animation>().Play("ScaleIN");
						BtnClose.transform.Find("Anim").GetComponent<Animation>().Play("ScaleIN");
						// The node is looked up after the animations start; only the base popup
						// class uses it.
						node = transform.Find("TransformNode");

						SceneStateManager.SetCurrentSceneState(SceneStateManager.SceneStateType.RateUsPopup);
				}

				/// <summary>
				/// Buttons are checked in order (close, yes, no), so only the first one hit in a
				/// call acts.
				/// </summary>
				public override bool ProcessInput(bool pressed, bool hold, bool released, Ray ray)
				{
						if (toDestroy)
						{
							return false;
						}

						if (BtnClose.ProcessInput(pressed, hold, released, ray))
						{
								// Closing counts as "later", so the prompt comes back after
								// RateLaterIncrement more levels.
								RateLater();
								Close();
								return true;
						}
						
						if (BtnAbsolutely.ProcessInput(pressed, hold, released, ray))
						{
								JCGenericEvents.Inst().SocialRateAppDecision(true);
								RateNow();
								Close();
								return true;
						}
						
						if (BtnNoWay.ProcessInput(pressed, hold, released, ray))
						{
								JCGenericEvents.Inst().SocialRateAppDecision(false);
								RateNever();
								Close();
						}
						
						return false;
				}

				private void RateNow()
				{
						// Opens the store page for the app, then tells the service to stop
						// offering the prompt.
						Application.OpenURL("market://details?id=com.example.JuiceCubesBeta");

						RateUsService.Instance.OnRateNow();
				}

				private  void RateLater()
				{
						RateUsService.Instance.OnRateLater();
				}

				private  void RateNever()
				{
				}

				/// <summary>
				/// The exit animations start right before despawning, so whether they are seen
				/// depends on how DespawnPopup removes the popup.
				/// </summary>
				private void Close()
				{
						BtnNoWay.transform.Find("Anim").GetComponent<Animation>().Play("ScaleOUT");
						BtnAbsolutely.transform.Find("Anim").GetComponent<Animation>().Play("ScaleOUT");
						BtnClose.transform.Find("Anim").GetComponent<Animation>().Play("ScaleOUT");
						
						PopupManager.inst.DespawnPopup(this);
						SceneStateManager.SwitchToPreviousScene();
				}

				/// <summary>
				/// The message list is cleared after it is processed, so one close message leads to
				/// one Close call.
				/// </summary>
				protected override  void CheckSceneStateMessage ()
				{
					List<MessageData> msgDataList = SceneStateManager.GetMessageDataListForThisDestination(SceneStateManager.MessageDestination.RateUsPopup);
					
					// Remember to clear that scene state messages on queue
					if (msgDataList != null && msgDataList.Count > 0)
					{
						foreach (MessageData messsageData in msgDataList)
						{
							if (messsageData.EventType == SceneStateManager.MessageEventType.CLOSE_RATE_US_POPUP)
							{
								Close();
							}
						}
						
						SceneStateManager.ClearMessageDataFromDestination(SceneStateManager.MessageDestination.RateUsPopup);
					}
				}
		}
}
