/*
 * Builds an in-app-purchase booster offer whose rewards come from the shared amount-key scan. The
 * IAP base adds the product ID before the offer is registered.
 */
using System.Collections.Generic;
using UnityEngine;
using v1;
using v2;

public class BoosterIAPOfferResponse : IAPShopOfferResponse
{
	public BoosterIAPOfferResponse(Dictionary<string, object> dictionary) : base(dictionary)
	{
		IAPBoosterOfferData iAPBoosterOfferData = new IAPBoosterOfferData();
		iAPBoosterOfferData.boosterList = GetRewardList(ActionType.IAP_BOOSTER_OFFER);
		SetupOfferData(iAPBoosterOfferData);
	}
}
