/*
 * Start finds the buttons, fills in the texts and puts the scene into the no-ticket state; Update
 * redraws the heart countdown every frame. ProcessInput sends the buy button to BuyRefill and the
 * close button to Close, and CheckSceneStateMessage turns a polled Close event (such as the back
 * key) into the same Close. Every way out goes through Close, so the despawn, the scene restore
 * and the callback happen together.
 */
using System;
using UnityEngine;

namespace v1
{
	/// <summary>
	/// Out of hearts (tickets): the time to the next heart, and a full refill for
	/// GameConfig.HeartRefillPrice gold ("ButtonBuy"); short of gold, the gold store opens. param
	/// says where it was opened ("GameScene" / "MapScene"). On closing, the spawner's callback gets
	/// "Buy" after a refill and "Close" otherwise.
	/// </summary>
	public class NoTicketPopup : BaseMediumPopup
	{
		private Button buttonBuy;

		private Button buttonClose;

		private tk2dTextMesh timeText;

		public override void Start()
		{
			base.Start();
			buttonBuy = node.Find("ButtonBuy").GetComponent<Button>();
			buttonClose = node.Find("ButtonClose").GetComponent<Button>();
			Localization.setLocalizeText(node, "Title", Localization.res.NoMoreTicketTitle.ToUpper());
			Localization.setLocalizeText(node, "Text", Localization.res.NoMoreTicketBuy.ToUpper());
			Localization.setLocalizeText(node, "TimeTitle", Localization.res.NoMoreTicketWaitingTime.ToUpper());
			Localization.setLocalizeText(buttonBuy.transform.Find("Anim"), "Price", GameConfig.inst.HeartRefillPrice.ToString());
			timeText = node.Find("Time").GetComponent<tk2dTextMesh>();
			// The countdown is filled in once here, so the first frame shows the real wait rather
			// than the prefab's text; timeText has to be found first.
			UpdateTime();
			btnList.Add(buttonClose);
			btnList.Add(buttonBuy);
			SceneStateManager.SetCurrentSceneState(SceneStateManager.SceneStateType.NoTicketScene);
		}

		public override void Update()
		{
			base.Update();
			if (timeText != null)
			{
				UpdateTime();
			}
		}

		public override bool ProcessInput(bool pressed, bool hold, bool released, Ray ray)
		{
			// Once toDestroy is set, no button is handled, so the popup cannot be bought from or
			// closed a second time.
			if (toDestroy)
			{
				return false;
			}
			if (buttonBuy != null && buttonBuy.ProcessInput(pressed, hold, released, ray))
			{
				BuyRefill();
				return true;
			}
			if (buttonClose != null && buttonClose.ProcessInput(pressed, hold, released, ray))
			{
				Close("Close");
				return true;
			}
			return false;
		}

		protected override void CheckSceneStateMessage()
		{
			var messageList = SceneStateManager.GetMessageDataListForThisDestination(MessageDefinition.NOTICKET_POPUP);
			if (messageList == null || messageList.Count == 0)
			{
				return;
			}
			// The messages are cleared before acting, so the same Close is not read again on the
			// next poll.
			SceneStateManager.ClearMessageDataFromDestination(MessageDefinition.NOTICKET_POPUP);
			if (!toDestroy && messageList.Exists(m => m.EventType == (int)SceneStateManager.SceneEvent.Close))
			{
				Close("Close");
			}
		}

		private void BuyRefill()
		{
			// If the stock is already full, no gold is spent and the popup closes with "Close".
			if (UserInfoManager.UserInfo.IsTicketFull())
			{
				Close("Close");
				return;
			}
			if (!MainLoader.Instance.Wallet.SpendGold(GameConfig.inst.HeartRefillPrice, "HeartRefill", Wallet.GoldChangeReason.DefaultSpend))
			{
				PopupManager.inst.SpawnSpecialPopup(POPUP_TYPE.StorePopup, "NoTicket", null);
				return;
			}
			// Tickets are added one at a time until full; with room for three more, that is three
			// calls.
			while (!UserInfoManager.UserInfo.IsTicketFull())
			{
				UserInfoManager.UserInfo.AddTicket(true);
			}
			UserInfoManager.Save();
			Close("Buy");
		}

		private void Close(string result)
		{
			// The popup is despawned and the previous scene state restored before the callback
			// runs, so the callback sees the scene it returns to.
			PopupManager.inst.DespawnPopup(this, false, false);
			SceneStateManager.SwitchToPreviousScene();
			if (callback != null)
			{
				callback(result);
			}
		}

		// The wait until the next heart ("FULL" once the stock is full).
		private void UpdateTime()
		{
			UserInfo userInfo = UserInfoManager.UserInfo;
			// UpdateTicket comes first, so hearts that have refilled since the last frame count
			// before fullness is tested.
			userInfo.UpdateTicket();
			string waitText;
			if (userInfo.IsTicketFull())
			{
				waitText = Localization.res.FullText.ToUpper();
			}
			else
			{
				// The next heart is due TicketRefillSeconds after lastPlayTime, a file time. With
				// 1800 seconds and a last play 10 minutes ago, the wait is 20:00. A past due time
				// shows as 00:00.
				TimeSpan left = DateTime.FromFileTime(userInfo.lastPlayTime).AddSeconds(GameConfig.inst.TicketRefillSeconds) - DateTime.Now;
				if (left < TimeSpan.Zero)
				{
					left = TimeSpan.Zero;
				}
				// Casting TotalMinutes keeps minutes past 59: 75 minutes 3 seconds gives "75:03".
				waitText = string.Format("{0:00}:{1:00}", (int)left.TotalMinutes, left.Seconds);
			}
			// The text is rewritten and committed only when it changes, not on every frame.
			if (timeText.text != waitText)
			{
				timeText.text = waitText;
				timeText.Commit();
			}
		}
	}
}
