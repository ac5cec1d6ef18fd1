using UnityEngine;
using v1;

/// <summary>
/// Invites friends to play ("InviteMode", from the invite reward popup and the friend panel's
/// invite button): OK sends the invitation as a Facebook app request, in whose dialog the player
/// picks the friends; Close, or the back key, sends none.
/// </summary>
public class InvitePopup : GenericMessagePopup
{
	protected override void Start()
	{
		base.Start();
		Localization.setLocalizeText(node, "Title", Localization.res.SOCIAL_InviteFriendsTitle.ToUpper());
		SetDescriptionText(Localization.res.SOCIAL_InviteFriendsSend);
		SetOKButtonText(Localization.res.Invite.ToUpper());
		SetupOKButtonCallback(() =>
		{
			ServerUserManager.inst.SocialHelper.Invite(Localization.res.SOCIAL_InviteFriendsRecieve, null, (success, requestId, to) =>
			{
				Debug.Log("InvitePopup: " + (success ? "invited " + string.Join(",", to) : "no invitation sent"));
			}, Localization.res.SOCIAL_InviteFriendsTitle);
			return true;
		});
	}
}
