using System;
using UnityEngine;
using v1;

/// <summary>
/// Offers a sale pack (StarterPackPopup) on the map: the first pack the server gave that has not
/// reached its AutomaticPopupMaximumTimesShown and whose AutomaticPopupDaysCooldown has passed
/// since it was last offered. Times and last date are kept per pack in PlayerPrefs.
/// </summary>
public class SalePackAutomaticPopup : AutomaticPopup
{
	private const string TIMES_SHOWN_KEY = "SalePackAutomaticPopupTimesShown_";

	private const string LAST_SHOWN_KEY = "SalePackAutomaticPopupLastShown_";

	private SalePack pack;

	public SalePackAutomaticPopup(AutomaticPopupController controller) : base(controller)
	{
		allowedSimultaneousPopups.Add(typeof(MapChestsAutomaticPopup));
	}

	public override bool ShouldShow()
	{
		if (wasAlreadyShown || !base.ShouldShow())
		{
			return false;
		}
		pack = null;
		foreach (SalePack candidate in SalePackController.Packs)
		{
			if (IsDue(candidate))
			{
				pack = candidate;
				return true;
			}
		}
		return false;
	}

	public override void ShowPopup()
	{
		base.ShowPopup();
		PlayerPrefs.SetInt(TIMES_SHOWN_KEY + pack.PackID, PlayerPrefs.GetInt(TIMES_SHOWN_KEY + pack.PackID) + 1);
		PlayerPrefs.SetString(LAST_SHOWN_KEY + pack.PackID, DateTime.Now.Ticks.ToString());

		StarterPackPopup popup = PopupManager.inst.SpawnPopup(POPUP_TYPE.StarterPackPopup, string.Empty, null, JCCustomEvents.DisplayType.Spawn) as StarterPackPopup;
		if (popup != null)
		{
			popup.Set(pack);
			popup.SetButton(v2.PurchaseService.Instance.GetPurchaser().GetPriceTag(pack.ProductID));
		}
	}

	private static bool IsDue(SalePack candidate)
	{
		if (PlayerPrefs.GetInt(TIMES_SHOWN_KEY + candidate.PackID) >= candidate.AutomaticPopupMaximumTimesShown)
		{
			return false;
		}
		long lastShown;
		if (long.TryParse(PlayerPrefs.GetString(LAST_SHOWN_KEY + candidate.PackID), out lastShown))
		{
			return (DateTime.Now - new DateTime(lastShown)).TotalDays >= candidate.AutomaticPopupDaysCooldown;
		}
		return true;
	}
}
