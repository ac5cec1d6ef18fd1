/*
 * Base for offers bought with real money. It sets the offer's product ID from "productID" and then
 * runs the shared end date, styling and registration steps.
 */
using System.Collections.Generic;
using UnityEngine;
using v2;

public abstract class IAPShopOfferResponse : ShopOfferResponse
{
	public IAPShopOfferResponse(Dictionary<string, object> dictionary) : base(dictionary)
	{
	}

	protected override void SetupOfferData(BaseOfferData data)
	{
		IAPOfferData iAPOfferData = (IAPOfferData)data;
		iAPOfferData.productID = parameters["productID"].ToString();
		base.SetupOfferData(data);
	}
}
