/*
 * Lists the player's Facebook friends from ServerUserManager, one row per friend, each with a
 * check box whose state is whether its "Anim/Check" child is active. Input goes to the check boxes
 * first, then to OK, then to the base popup's own handling. OK sends one heart request per checked
 * friend, reports the counts to analytics and closes through the base class. Every other way of
 * closing goes through the override, which reports with null counts.
 */
using System.Collections.Generic;
using UnityEngine;
using v1;

namespace v2
{
	/// <summary>
	/// Opened by the map at the levels SupportFriendService names: the friends who have the game,
	/// each with a check box (checked at first; a tap turns it over). OK sends a heart to each
	/// friend checked; close sends none.
	/// </summary>
	public class SupportFriendPopup : BaseMediumPopup
	{
		private Button buttonOK;
		private List<FacebookFriend> friends = new List<FacebookFriend>();
		private List<Button> checkBoxes = new List<Button>();

		public override void Start()
		{
			base.Start();
			SetTexts(Localization.res.SupportFriendsTitle, Localization.res.SupportFriendsText);
			buttonOK = AddButton("ButtonOK", Localization.res.OK);
			closeButton = AddButton("ButtonClose", Localization.res.Cancel);
			if (ServerUserManager.inst.fbFriendList != null)
			{
				foreach (FacebookFriend friend in ServerUserManager.inst.fbFriendList)
				{
					// The nth friend uses the child "Friend" + n (Friend1, Friend2, …), so the
					// prefab needs at least as many rows as the list has friends.
					Transform row = node.Find("Friend" + (friends.Count + 1));
					Localization.setLocalizeText(row, "Name", friend.Name.ToUpper());
					friend.LoadPicture(row.Find("Picture"));
					friends.Add(friend);
					checkBoxes.Add(row.Find("CheckBox").GetComponent<Button>());
				}
			}
			btnList.AddRange(checkBoxes);
		}

		private static GameObject CheckMark(Button checkBox)
		{
			return checkBox.transform.Find("Anim/Check").gameObject;
		}

		public override bool ProcessInput(bool pressed, bool hold, bool released, Ray ray)
		{
			if (toDestroy)
			{
				return false;
			}
			foreach (Button checkBox in checkBoxes)
			{
				if (checkBox.ProcessInput(pressed, hold, released, ray))
				{
					// The tap only toggles the mark, and returning true stops the same press from
					// reaching OK or the base popup.
					CheckMark(checkBox).SetActive(!CheckMark(checkBox).activeSelf);
					return true;
				}
			}
			if (buttonOK == null || !buttonOK.ProcessInput(pressed, hold, released, ray))
			{
				return base.ProcessInput(pressed, hold, released, ray);
			}
			// friends and checkBoxes are filled together in Start, so a friend's index in one list
			// is its check box's index in the other.
			List<FacebookFriend> chosen = friends.FindAll(f => CheckMark(checkBoxes[friends.IndexOf(f)]).activeSelf);
			foreach (FacebookFriend friend in chosen)
			{
				ServerUserManager.inst.MakeFacebookSendHeartRequest(friend.Id, delegate { });
			}
			Dictionary<string, int> sent = new Dictionary<string, int> { { "HeartsCount", chosen.Count }, { "MovesCount", 0 }, { "InvitesCount", 0 }, { "TimesCount", 0 } };
			// For example, with 3 friends and 2 checked, HeartsCount is 2 and the last argument is
			// false, since not every friend was chosen.
			JuiceCubesAnalytic.GetInstance().SupportFriends(UserInfoManager.UserInfo.levelId, sent, false, chosen.Count == friends.Count);
			// Calling the base directly skips the override below, so this close is not also
			// reported with null counts.
			base.ClosePopup();
			return true;
		}

		protected override void ClosePopup()
		{
			JuiceCubesAnalytic.GetInstance().SupportFriends(UserInfoManager.UserInfo.levelId, null);
			base.ClosePopup();
		}
	}
}
