/*
 * Opens the level-select invite reward popup for a logged-in user who has friends in
 * fbFriendNotInstallList, when no popup is active.
 */
using v1;

public class InviteFriendsAutomaticPopup : DaysPassedAutomaticPopup
{
    public InviteFriendsAutomaticPopup(AutomaticPopupController controller) : base(controller)
    {
        this.daysCooldown = 1;
        this.localDataKey = "LastShowedInviteFriends";
    }

    public override bool ShouldShow()
    {
        // The null test guards the Count read, and base.ShouldShow is reached only when every
        // earlier condition holds.
        return !PopupManager.inst.AreActivePopups() &&
               ServerUserManager.inst.IsLoggedIn &&
               SceneManager.inst.previousSceneName != "WelcomeScreen" &&
               ServerUserManager.inst.fbFriendNotInstallList != null &&
               ServerUserManager.inst.fbFriendNotInstallList.Count > 0 &&
               !this.wasAlreadyShown &&
               base.ShouldShow();
    }

    public override void ShowPopup()
    {
        base.ShowPopup();
        controller.LevelSelect.ShowInviteRewardPopup();
    }
}
