/*
 * Decides when the advent calendar popup appears on its own: ShouldShow needs an available reward
 * from AdventCalendarManager plus the base checks. ShowPopup then asks for the cooldown reward,
 * and its callback opens the calendar popup in its "ToClaim" state with the returned rewards.
 */
using System.Collections.Generic;
using UnityEngine;
using v1;

public class AdventCalendarAutomaticPopup : AutomaticPopup
{
    public AdventCalendarAutomaticPopup(AutomaticPopupController controller) : base(controller)
    {
        this.allowedSimultaneousPopups.Add(typeof(MapChestsAutomaticPopup));
    }

    public override bool ShouldShow()
    {
        return AdventCalendarManager.GetInstance().CheckIsRewardAvailable() && base.ShouldShow();
    }

    public override void ShowPopup()
    {
        base.ShowPopup();
        AdventCalendarManager.GetInstance().GetCooldownReward(OnGetRewardSuccess);
    }

    private void OnGetRewardSuccess(List<Reward> rewards)
    {
        // A null reward list means no calendar popup is spawned.
        if (rewards == null) return;
        AdventCalendarPopup adventCalendarPopup = PopupManager.inst.SpawnPopup(POPUP_TYPE.AdventCalendarPopup, "ToClaim") as AdventCalendarPopup;
        adventCalendarPopup.SetupReward(rewards);
    }
}
