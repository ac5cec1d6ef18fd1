/*
 * Builds a scrolling gold store from slot prefabs and routes each buy button to the right purchase
 * path. Pack slots are added through AddSlot or AddSlotSimplified, and offer slots through
 * LayoutOffers. Both kinds go through NewSlot, which stacks them by their total count and
 * registers their buy buttons in slotButtons. Pack purchases go to GoldStoreManager and are
 * remembered in buying, so OnPurchaseSuccess can log them. Offer purchases are handed to the slot
 * itself. Closing reports to the manager, despawns the popup, returns to the previous scene and
 * then calls back with param.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using v2;

namespace v1
{
	/// <summary>
	/// The gold store: GoldStoreManager fills it with up to five gold-pack slots when it opens
	/// (AddSlot / AddSlotSimplified), and the running offers follow below them. A pack's buy button
	/// buys it through the manager, an offer's through the offer. Closing it tells the manager and
	/// calls back with the spawn parameter, so the caller can check the gold.
	/// </summary>
	public class GoldStorePopup : BaseBigPopup
	{
		public const string SLOT_PREFAB = "Templates/GoldStoreSlot";
		public const string REWARD_ITEM_PREFAB = "Templates/GoldStoreRewardItem";
		/// <summary>
		/// Vertical distance between stacked slots. The slot created n-th (packs and offers counted
		/// together, from zero) sits at y = -150n.
		/// </summary>
		public const float SLOT_GAP = 150f;

		private Button buttonClose;
		private Transform slotGrp;
		private tk2dTextMesh goldText;

		private readonly List<GoldStoreSlot> packSlots = new List<GoldStoreSlot>();
		private readonly List<GoldStoreSlot> offerSlots = new List<GoldStoreSlot>();
		/// <summary>
		/// Maps every buy button, of both packs and offers, to its slot. ProcessInput walks this
		/// map, and RemoveOfferSlot prunes it.
		/// </summary>
		private readonly Dictionary<Button, GoldStoreSlot> slotButtons = new Dictionary<Button, GoldStoreSlot>();

		// The gold pack being bought, logged as a gold purchase once it has succeeded.
		private PurchaseItemData buying;

		public override void Start()
		{
			base.Start();
			SceneStateManager.SetCurrentSceneState(SceneStateManager.SceneStateType.GetGoldScene);
			Localization.setLocalizeText(node, "Title", Localization.res.GetMoreGoldTitle.ToUpper());
			buttonClose = node.Find("ButtonClose").GetComponent<Button>();
			btnList.Add(buttonClose);
			slotGrp = node.Find("SlotGrp");
			goldText = node.Find("Gold/Text").GetComponent<tk2dTextMesh>();
			UpdateGold();

			// LayoutOffers runs after this call, so any pack slot added during it takes a position
			// above the offers.
			GoldStoreManager.Instance.OnGoldStoreOpen(this);
			LayoutOffers();
		}

		public GoldStoreSlot AddSlot(PurchaseItemData purchaseItemData, bool useBadge, GoldStoreSlot.DaisyType badgeDaisyType, GoldStoreSlot.GradStyle badgeGradStyle, GoldStoreSlot.RibbonType badgeRibbonType, GoldStoreSlot.GradStyle badgeRibbonGradStyle, string badgeText, Color badgeTextColor, bool useBand, GoldStoreSlot.GradStyle bandGradStyle, string bandText, Color bandTextColor, bool useAmount, bool crossedAmount, string crossedAmountText, bool usePromo, bool promoPlus, string promoText, Color promoTextColor, GoldStoreSlot.GradStyle buttonGrad, Color buttonTextColor, bool crossedPrice, string crossedPriceText, GoldStoreSlot.GradStyle crossedPriceBgGrad, GoldStoreSlot.PromoImage image)
		{
			GoldStoreSlot slot = NewSlot(packSlots);
			slot.SetupSlot(purchaseItemData, useBadge, badgeDaisyType, badgeGradStyle, badgeRibbonType, badgeRibbonGradStyle, badgeText, badgeTextColor, useBand, bandGradStyle, bandText, bandTextColor, useAmount, crossedAmount, crossedAmountText, usePromo, promoPlus, promoText, promoTextColor, buttonGrad, buttonTextColor, crossedPrice, crossedPriceText, crossedPriceBgGrad, image);
			return slot;
		}

		/// <summary>
		/// A pack shown in place of an old one, whose gold or price is struck through.
		/// </summary>
		public GoldStoreSlot AddSlotSimplified(PurchaseItemData newItem, PurchaseItemData oldItem)
		{
			GoldStoreSlot slot = NewSlot(packSlots);
			slot.SetupSlotSimplified(newItem, oldItem, null, null);
			return slot;
		}

		/// <summary>
		/// One slot per running offer, below the packs, in the offers' order (priority).
		/// </summary>
		private void LayoutOffers()
		{
			foreach (BaseOfferData offer in GoldStoreManager.Instance.CurrentOffers)
			{
				if (offer == null || !offer.IsActive)
				{
					continue;
				}
				GoldStoreSlot slot = NewSlot(offerSlots);
				offer.SetupOfferSlot(slot);
				slot.SetupTimer(slot.transform.Find("Timer").GetComponent<tk2dTextMesh>());
				// The lambda captures this slot, so the end of its sale removes exactly that slot
				// and its button.
				slot.OnSaleEnded = () => RemoveOfferSlot(slot);
			}
		}

		private void RemoveOfferSlot(GoldStoreSlot slot)
		{
			// A slot that is not an offer slot, or was already removed, is ignored, so a repeated
			// OnSaleEnded does nothing.
			if (!offerSlots.Remove(slot))
			{
				return;
			}
			// The loop walks a copy because removing keys from a Dictionary while enumerating it
			// throws InvalidOperationException.
			foreach (KeyValuePair<Button, GoldStoreSlot> pair in new List<KeyValuePair<Button, GoldStoreSlot>>(slotButtons))
			{
				if (pair.Value == slot)
				{
					slotButtons.Remove(pair.Key);
					btnList.Remove(pair.Key);
				}
			}
			Destroy(slot.gameObject);
		}

		private GoldStoreSlot NewSlot(List<GoldStoreSlot> list)
		{
			Transform prefab = Resources.Load(SLOT_PREFAB, typeof(Transform)) as Transform;
			Transform slotTransform = Instantiate(prefab) as Transform;
			slotTransform.SetParent(slotGrp, false);
			// The offset uses both lists' counts before this slot is added. For example, with five
			// packs already placed, the first offer lands at y = -750.
			slotTransform.localPosition = new Vector3(0f, -SLOT_GAP * (packSlots.Count + offerSlots.Count), 0f);
			GoldStoreSlot slot = slotTransform.GetComponent<GoldStoreSlot>();
			ConnectParts(slot);
			list.Add(slot);

			// The slot's own BuyButton is preferred. Otherwise the child named "buyButton" is
			// used, and a missing child throws here.
			Button buy = slot.BuyButton != null ? slot.BuyButton : slotTransform.Find("buyButton").GetComponent<Button>();
			slotButtons[buy] = slot;
			btnList.Add(buy);
			return slot;
		}

		/// <summary>
		/// What the slot prefab's inspector holds and the placeholder prefab leaves unset: the
		/// parts named after the slot's fields, and empty texts (as Unity serializes strings).
		/// </summary>
		private static void ConnectParts(GoldStoreSlot slot)
		{
			Transform t = slot.transform;
			if (slot.badge == null) slot.badge = t.Find("badge").gameObject;
			if (slot.band == null) slot.band = t.Find("band").gameObject;
			if (slot.amount == null) slot.amount = t.Find("amount").gameObject;
			if (slot.goldicon == null) slot.goldicon = t.Find("goldicon").gameObject;
			if (slot.goldAmountGrp == null) slot.goldAmountGrp = t.Find("goldAmountGrp").gameObject;
			if (slot.rewardGrp == null) slot.rewardGrp = t.Find("rewardGrp").gameObject;
			if (slot.customImgSprite == null) slot.customImgSprite = t.Find("customImgSprite").GetComponent<SpriteRenderer>();
			if (slot.customImgMesh == null) slot.customImgMesh = t.Find("customImgMesh").GetComponent<MeshRenderer>();
			if (slot.goldStoreRewardPrefab == null) slot.goldStoreRewardPrefab = Resources.Load(REWARD_ITEM_PREFAB, typeof(Transform)) as Transform;
			// When nothing is assigned, the sprite names default to the PromoImage enum's names,
			// in declaration order.
			if (slot.promoImageSprites == null || slot.promoImageSprites.Length == 0) slot.promoImageSprites = Enum.GetNames(typeof(GoldStoreSlot.PromoImage));
			slot.badgeText = slot.badgeText ?? string.Empty;
			slot.bandText = slot.bandText ?? string.Empty;
			slot.amountText = slot.amountText ?? string.Empty;
			slot.crossedAmountText = slot.crossedAmountText ?? string.Empty;
			slot.buttonText = slot.buttonText ?? string.Empty;
			slot.crossedPriceText = slot.crossedPriceText ?? string.Empty;
		}

		public void OnPurchaseSuccess()
		{
			if (buying != null)
			{
				// Only pack purchases set buying, so offer purchases are never logged here.
				// Clearing it keeps a later success from logging the same pack twice.
				JuiceCubesAnalytic.GetInstance().GoldPurchase(buying, SceneStateManager.PreviousScene.ToString(), false);
				buying = null;
			}
			purchaseStatus = PurchaseStatus.Purchased;
			UpdateGold();
			SetStatusText(string.Empty);
		}

		/// <summary>
		/// failure: the purchase failed; else the player cancelled it.
		/// </summary>
		public void OnPurchaseFailed(bool failure)
		{
			SetStatusText(failure ? Localization.res.PurchaseFailDetailText : Localization.res.PurchaseCancelText);
		}

		public void OnNetworkError()
		{
			SetStatusText(Localization.res.NoConnectText);
		}

		private void SetStatusText(string text)
		{
			Localization.setLocalizeText(node, "StatusText", text);
		}

		private void UpdateGold()
		{
			goldText.text = UserInfoManager.UserInfo.gold.ToString();
			// tk2dTextMesh only rebuilds its mesh on Commit, so without this call the new gold
			// amount would not show.
			goldText.Commit();
		}

		public override bool ProcessInput(bool pressed, bool hold, bool released, Ray ray)
		{
			if (toDestroy)
			{
				return false;
			}
			// The close button is checked before any buy button. After that, the first slot button
			// that reports a click triggers its purchase and ends the input pass.
			if (buttonClose != null && buttonClose.ProcessInput(pressed, hold, released, ray))
			{
				Close();
				return true;
			}
			foreach (KeyValuePair<Button, GoldStoreSlot> pair in slotButtons)
			{
				if (pair.Key.ProcessInput(pressed, hold, released, ray))
				{
					Buy(pair.Value);
					return true;
				}
			}
			return false;
		}

		private void Buy(GoldStoreSlot slot)
		{
			// buying is reset before the branch, so buying an offer cannot leave an earlier pack
			// pending for OnPurchaseSuccess to log.
			buying = null;
			if (offerSlots.Contains(slot))
			{
				slot.OnOfferBuyButtonPressed(this);
				return;
			}
			buying = slot.PurchaseItemData;
			GoldStoreManager.Instance.OnGoldStoreBuy(buying);
		}

		protected override void CheckSceneStateMessage()
		{
			// The back key in GetGoldScene closes the store.
			List<MessageData> messages = SceneStateManager.GetMessageDataListForThisDestination(MessageDefinition.GETGOLD_POPUP);
			if (!toDestroy && messages != null && messages.Exists(m => m.EventType == (int)SceneStateManager.SceneEvent.Close))
			{
				Close();
			}
			// Messages are cleared whether or not the store closed, so each back-key message is
			// acted on once and cannot pile up.
			SceneStateManager.ClearMessageDataFromDestination(MessageDefinition.GETGOLD_POPUP);
		}

		private void Close()
		{
			GoldStoreManager.Instance.OnGoldStoreClosed();
			// The manager is told first, then the popup goes and the scene state returns to the
			// one before GetGoldScene.
			DespawnPopup();
			SceneStateManager.SwitchToPreviousScene();
			if (callback != null)
			{
				// The callback comes last and receives the spawn parameter unchanged, after the
				// scene has already switched back.
				callback(param);
			}
		}
	}
}
