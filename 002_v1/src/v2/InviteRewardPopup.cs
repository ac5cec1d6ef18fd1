/*
 * A popup that offers a reward for inviting friends. On start it counts how often it has been
 * shown, finds its buttons, sets the localized texts and marks its scene state. Tapping invite
 * first checks the network. On success it swaps itself for the invite popup; on failure it shows
 * an error and enables the button again. Closing, or a close message sent to this popup's
 * destination, despawns it and returns to the previous scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using v1;

namespace v2
{
		public class InviteRewardPopup: BaseBigPopup
		{
				private Button closeButton;
				private Button inviteButton;
				private Action inviteCustomEvent;

				public tk2dTextMesh TextTitle;
				public tk2dTextMesh TextDescription;
				public tk2dTextMesh TextReward;

				void Start ()
				{
						JCGenericEvents.Inst().EnterPopup("InviteRewardPopup");
						// The show count starts at zero when the key is missing, so the first
						// showing stores 1.
						int popupCount = 0;
						if (PlayerPrefs.HasKey("InviteRewardPopupCount"))
						{
							 popupCount = PlayerPrefs.GetInt("InviteRewardPopupCount");
						}

						PlayerPrefs.SetInt("InviteRewardPopupCount", popupCount + 1);
						// The node must be found before setupButtons, because the button lookups
						// use paths under it.
						node = transform.Find("TransformNode");
						setupButtons();

						Localization.setLocalizeText(inviteButton.transform.Find("Anim"), "Text", Localization.res.Invite.ToUpper());
						Localization.setLocalizeText(TextTitle.transform.parent, "Title", Localization.res.INVITE_REWARD_Title.ToUpper());
						Localization.setLocalizeText(TextDescription.transform.parent, "Text", Localization.res.INVITE_REWARD_Body.ToUpper());
						Localization.setLocalizeText(TextReward.transform.parent, "RewardText", Localization.res.Seasonal_Reward_Message.ToUpper());
						toShow = true;

						SceneStateManager.SetCurrentSceneState(SceneStateManager.SceneStateType.InviteRewardPopup);
				}

				private void setupButtons ()
				{
						closeButton = node.Find("TopPanel/ButtonClose").gameObject.GetComponent<Button>();
						inviteButton = node.Find("BotPanel/ButtonFB").gameObject.GetComponent<Button>();

						// Buttons added to btnList are also known to the base popup class.
						btnList.Add(closeButton);
						btnList.Add(inviteButton);
				}

				/// <summary>
				/// A successful connection check replaces this popup with the invite popup in
				/// "InviteMode".
				/// </summary>
				public void SuccessedConnectionCallbackInviteFriends (string message)
				{
						PopupManager.inst.DespawnPopup (this, false, false);
						PopupManager.inst.SpawnSpecialPopup (POPUP_TYPE.InvitePopup, "InviteMode");
				}

				/// <summary>
				/// Enables the invite button again so the user can retry. An error popup is shown
				/// only when the message does not mean maintenance mode.
				/// </summary>
				public void FailedConnectionCallback (string message)
				{
						inviteButton.disabled = false;
						if (! BackendPopupChecker.CheckForMaintenanceMode (message))
						{
							PopupManager.inst.SpawnPopup (POPUP_TYPE.ErrorPopup, message);
						}
				}

				public void CustomInviteButtonCallback (Action callback)
				{
						inviteCustomEvent = callback;
				}

				private void OnInviteFinishedEvent ()
				{
						PopupManager.inst.DespawnPopup (this);
						SceneStateManager.SwitchToPreviousScene ();
				}

				/// <summary>
				/// Closes the popup when any queued message for this destination asks for it. The
				/// queue is cleared only when it held messages, so each message is handled once.
				/// </summary>
				protected override  void CheckSceneStateMessage ()
				{
					List<MessageData> msgDataList = SceneStateManager.GetMessageDataListForThisDestination(SceneStateManager.MessageDestination.InviteRewardPopup);

					// Remember to clear that scene state messages on queue
					if (msgDataList != null && msgDataList.Count > 0)
					{
						foreach (MessageData messsageData in msgDataList)
						{
							if (messsageData.EventType == SceneStateManager.MessageEventType.CLOSE_INVITE_REWARD_POPUP)
							{
								PopupManager.inst.DespawnPopup(this);
								SceneStateManager.SwitchToPreviousScene();
							}
						}

						SceneStateManager.ClearMessageDataFromDestination(SceneStateManager.MessageDestination.InviteRewardPopup);
					}
				}

				/// <summary>
				/// Handles at most one button per call, and the close button is checked first.
				/// Returns true when a button consumed the input. A popup already marked for
				/// destruction ignores all input.
				/// </summary>
				public override bool ProcessInput(bool pressed, bool hold, bool released, Ray ray)
				{
						if (toDestroy)
						{
							return false;
						}

						if (closeButton != null && closeButton.ProcessInput (pressed, hold, released, ray))
						{
								PopupManager.inst.DespawnPopup (this);
								SceneStateManager.SwitchToPreviousScene ();
								return true;
						}
						else if (inviteButton != null && inviteButton.ProcessInput (pressed, hold, released, ray))
						{
								// Disabled before the connection check so repeated taps cannot
								// start several checks; a failed check enables it again.
								inviteButton.disabled = true;

								// When the internet is unreachable, no check starts. The button is
								// enabled again and a generic error popup is shown.
								if (NetworkChecker.inst.IsInternetReachable ())
								{
										NetworkChecker.inst.CheckConnection (SuccessedConnectionCallbackInviteFriends, FailedConnectionCallback);
								}
								else
								{
										inviteButton.disabled = false;
										PopupManager.inst.SpawnSpecialPopup (POPUP_TYPE.ErrorPopup, string.Empty);
								}

								return true;
						}

						return false;
				}

		}
}
