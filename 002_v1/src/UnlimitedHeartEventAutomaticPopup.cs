/*
 * Shows the unlimited-heart event popup when the user's UnlimitedHeart item asks for it and the
 * base checks pass, with qualifying ShouldShow calls alternating between true and false.
 */
using UnityEngine;
using v1;

public class UnlimitedHeartEventAutomaticPopup : AutomaticPopup
{
    private int timesShown = 0;
    private int totalTimes = 1;

    public UnlimitedHeartEventAutomaticPopup(AutomaticPopupController controller) : base(controller)
    {
        this.allowedSimultaneousPopups.Add(typeof(MapChestsAutomaticPopup));
        // Starting at totalTimes makes the first qualifying call return true and reset the count
        // to 0; with totalTimes 1, later calls then go false, true, false, and so on.
        this.timesShown = totalTimes;
    }

    public override bool ShouldShow()
    {
        UnlimitedHeartItem unlimitedHeartItem = UserInfoManager.UserInfo.UnlimitedHeart;
        if (unlimitedHeartItem != null && unlimitedHeartItem.ShouldShowAutomaticPopup && base.ShouldShow())
        {
            if (timesShown < totalTimes)
            {
                timesShown++;
                return false;
            }
            else
            {
                timesShown = 0;
                return true;
            }
        }
        return false;
    }

    public override void ShowPopup()
    {
        base.ShowPopup();

        UserInfoManager.UserInfo.UnlimitedHeart.ShowAutomaticPopup();
    }
}
