/*
 * Sells a booster list for gold. The slot shows goldPrice with the list. Buying first checks the
 * saved balance and tells the popup when it is short; otherwise it spends the gold and gives the
 * rewards before reporting success.
 */
using System.Collections.Generic;
using UnityEngine;
using v1;

namespace v2
{
	/// <summary>
	/// Boosters (and gold) sold for gold: buying spends goldPrice and gives the list.
	/// </summary>
	public class BoosterOfferData : BaseOfferData
	{
		public List<Reward> boosterList = new List<Reward>();
		public int goldPrice;

		public override void SetupOfferSlot(GoldStoreSlot slot)
		{
			slot.SetupBuyBoosterSlot(goldPrice, boosterList, buttonColor, ribbonColor, this);
			if (image != null)
			{
				slot.SetSalesTexture(image);
			}
		}

		public override void OnBuyButtonPressed(GoldStorePopup popup)
		{
			if (UserInfoManager.UserInfo.gold < goldPrice)
			{
				popup.OnPurchaseFailed(true);
				return;
			}
			MainLoader.Instance.Wallet.SpendGold(goldPrice, "BoosterGoldOffer", Wallet.GoldChangeReason.DefaultSpend);
			RewardManager.inst.GiveRewards(boosterList);
			popup.OnPurchaseSuccess();
		}
	}
}
