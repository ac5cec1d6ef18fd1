/*
 * Applies a gold price override from campaign parameters. The item name "HeartRefill" changes the
 * heart refill price in the game config, and any other item name goes to the booster manager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using v1;

public class GoldPriceChangeResponse : GameParametersResponse
{
	public GoldPriceChangeResponse(Dictionary<string, object> dictionary) : base(dictionary)
	{
		// Both keys are required. If either is absent the error is logged and no price changes.
		if (!parameters.ContainsKey("goldPriceChangeItem") || !parameters.ContainsKey("goldPrice"))
		{
			Debug.LogError("ItemPriceChangeResponse >> Missing required parameters!");
			return;
		}
		string itemName = parameters["goldPriceChangeItem"].ToString();
		int newPrice = Convert.ToInt32(parameters["goldPrice"]);
		if (itemName == "HeartRefill")
		{
			GameConfig.ChangeHeartRefillPrice(newPrice);
		}
		else
		{
			BoosterManager.inst.OverrideBoosterPrice(itemName, newPrice);
		}
	}
}
