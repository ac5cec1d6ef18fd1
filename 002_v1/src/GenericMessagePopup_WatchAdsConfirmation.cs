/// <summary>
/// The GenericMessagePopup that asks whether to watch a video for a bonus (BriefPopup): the
/// prefab of this name carries a plain GenericMessagePopup.
/// </summary>
public class GenericMessagePopup_WatchAdsConfirmation : GenericMessagePopup
{
}
