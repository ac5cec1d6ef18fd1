/*
 * Builds a gold-priced booster offer from campaign parameters. Its rewards come from the shared
 * amount-key scan and its price from "goldPrice", and then the shop offer setup registers it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using v1;
using v2;

public class BoosterGoldOfferResponse : ShopOfferResponse
{
	public BoosterGoldOfferResponse(Dictionary<string, object> dictionary) : base(dictionary)
	{
		BoosterOfferData boosterOfferData = new BoosterOfferData();
		boosterOfferData.boosterList = GetRewardList(ActionType.BOOSTER_GOLD_OFFER);
		boosterOfferData.goldPrice = Convert.ToInt32(parameters["goldPrice"]);
		SetupOfferData(boosterOfferData);
	}
}
