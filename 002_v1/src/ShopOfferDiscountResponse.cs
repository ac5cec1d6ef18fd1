/*
 * Registers an in-app-purchase gold offer, recording the old product ID only when the parameters
 * include one.
 */
using System.Collections.Generic;
using UnityEngine;
using v2;

public class ShopOfferDiscountResponse : IAPShopOfferResponse
{
	public ShopOfferDiscountResponse(Dictionary<string, object> dictionary) : base(dictionary)
	{
		GoldOfferData goldOfferData = new GoldOfferData();
		if (parameters.ContainsKey("oldProductID"))
		{
			goldOfferData.oldProductID = parameters["oldProductID"].ToString();
		}
		SetupOfferData(goldOfferData);
	}
}
