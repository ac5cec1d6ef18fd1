/*
 * Builds a sale pack from campaign parameters and adds it to the sale pack controller. Product and
 * pack IDs are required, while paying-user visibility, unlimited heart duration, popup limits and
 * icon URL are optional.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using v1;

public class SalePackResponse : GameParametersResponse
{
	public SalePackResponse(Dictionary<string, object> dictionary) : base(dictionary)
	{
		if (!parameters.ContainsKey("productID") || !parameters.ContainsKey("packID"))
		{
			Debug.LogError("SalePackResponse >> Missing required parameters!");
			return;
		}
		string productID = parameters["productID"].ToString();
		string key = parameters["packID"].ToString();
		// Defaults used when the optional keys are absent: show-for-paying-users is off and the
		// unlimited heart duration is zero.
		bool show = false;
		if (parameters.ContainsKey("showForPayingUsers"))
		{
			show = Convert.ToBoolean(parameters["showForPayingUsers"]);
		}
		int unlimitedHeartDuration = 0;
		if (parameters.ContainsKey("unlimitedHeartDuration"))
		{
			unlimitedHeartDuration = Convert.ToInt32(parameters["unlimitedHeartDuration"]);
		}
		// Rewards come from the shared amount-key scan, so the pack holds one reward for each
		// amount key that is present.
		List<Reward> rewardList = GetRewardList(ActionType.SALE_PACK);
		SalePack salePack = new SalePack(key, productID, rewardList, unlimitedHeartDuration, show);
		// Popup cooldown and maximum shown count are assigned only when sent; otherwise the pack
		// keeps the values it was constructed with.
		if (parameters.ContainsKey("automaticPopupDaysCooldown"))
		{
			salePack.AutomaticPopupDaysCooldown = Convert.ToInt32(parameters["automaticPopupDaysCooldown"]);
		}
		if (parameters.ContainsKey("automaticPopupMaximumTimesShown"))
		{
			salePack.AutomaticPopupMaximumTimesShown = Convert.ToInt32(parameters["automaticPopupMaximumTimesShown"]);
		}
		if (parameters.ContainsKey("url"))
		{
			salePack.IconImageURL = parameters["url"].ToString();
		}
		SalePackController.AddPack(salePack);
	}
}
