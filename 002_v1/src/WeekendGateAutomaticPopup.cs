/// <summary>
/// Opens the weekend event popup when WeekendEventManager reports IsJustComplete, then clears that
/// flag, so later ShouldShow checks fail until something sets it again.
/// </summary>
public class WeekendGateAutomaticPopup : AutomaticPopup
{
    public WeekendGateAutomaticPopup(AutomaticPopupController controller) : base(controller)
    {
        this.allowedSimultaneousPopups.Add(typeof(MapChestsAutomaticPopup));
    }

    public override bool ShouldShow()
    {
        return WeekendEventManager.GetInstance().IsJustComplete && base.ShouldShow();
    }

    public override void ShowPopup()
    {
        base.ShowPopup();
        WeekendEventManager.GetInstance().ShowWeekendPopup();
        WeekendEventManager.GetInstance().IsJustComplete = false;
    }
}
