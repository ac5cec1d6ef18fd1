/*
 * Shared setup for shop offers. It reads the required sale end date, applies the optional
 * priority, image URL, button colour and ribbon colour, and then hands the offer to the gold store
 * manager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using v1;
using v2;

public abstract class ShopOfferResponse : GameParametersResponse
{
	public ShopOfferResponse(Dictionary<string, object> dictionary) : base(dictionary)
	{
	}

	protected virtual void SetupOfferData(BaseOfferData data)
	{
		data.SetupEndDate(parameters["saleEndDate"].ToString());
		if (parameters.ContainsKey("priority"))
		{
			data.priority = Convert.ToInt32(parameters["priority"]);
		}
		if (parameters.ContainsKey("url"))
		{
			data.url = parameters["url"].ToString();
		}
		if (parameters.ContainsKey("buttonColor"))
		{
			data.SetupButtonColor(parameters["buttonColor"].ToString());
		}
		if (parameters.ContainsKey("ribbonColor"))
		{
			data.SetupRibbonColor(parameters["ribbonColor"].ToString());
		}
		// Registration is the last step, so subclass overrides must set their own fields before
		// calling this base method.
		GoldStoreManager.Instance.AddOffer(data);
	}
}
