/*
 * Runs the in-game gold store: it keeps promotional offers and product replacements, builds up to
 * five store slots from the purchaser's product list when the popup opens, and turns purchase
 * results into wallet credits and popup feedback. A purchase goes from OnGoldStoreBuy or
 * PurchaseSpecialOffer to PurchaseService, whose callback adds gold, tells IAP offers and updates
 * the popup. Pending purchases come back through OnPendingPurchaseSucceeded once FetchSlots or
 * ResumePendingPurchases has registered the pending callback and started a store fetch. The
 * goldStore field is set only while the popup is open, so every popup call checks it for null.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Collections;
using v1;

namespace v2
{
    
   /// <summary>
   /// Singleton-style component: Awake publishes the instance, and other code reaches it through
   /// the static Instance field.
   /// </summary>
   public class GoldStoreManager : MonoBehaviour
    {
        /// <summary>
        /// Raised by AddOffer only when the added offer reports itself active; it carries no data,
        /// so listeners read CurrentOffers.
        /// </summary>
        public event Action OnGoldOfferSet;
        /// <summary>
        /// Returns the live list field; because AddOffer replaces the list on every call, a
        /// reference taken earlier will not see later offers.
        /// </summary>
        public List<BaseOfferData> CurrentOffers
        {
            get
            {
                return currentOffers;
            }
        }

        List<BaseOfferData> currentOffers = new List<BaseOfferData>();

        /// <summary>
        /// Offers are kept sorted by ascending priority, and the optional image is downloaded
        /// asynchronously and assigned to the offer when it arrives.
        /// </summary>
        public void AddOffer(BaseOfferData offer)
        {
            currentOffers.Add(offer);
            // OrderBy is a stable sort, so offers with equal priority keep their insertion order;
            // ToList builds a new list each call.
            currentOffers = currentOffers.OrderBy(o => o.priority).ToList();

            if (!string.IsNullOrEmpty(offer.url))
            {
                // The download finishes after this method returns, so the offer may be used
                // without an image until the callback runs.
                ImageDownloader.Download(offer.url, (texture) =>
                {
                    offer.image = texture;
                });
            }
            Debug.Log(offer.IsActive ? "Offer Is Active For Sure" : "No offer for you");
            if (offer.IsActive && OnGoldOfferSet != null)
            {
                OnGoldOfferSet();
            }
        }

        /// <summary>
        /// Maps the product ID shown in the store to the replacement data; CreateSlots looks it up
        /// by each listed item's Id.
        /// </summary>
        Dictionary<string, ProductReplaceData> productReplacementList = new Dictionary<string, ProductReplaceData>();

        /// <summary>
        /// A second replacement with the same old product ID overwrites the first, since the
        /// dictionary indexer is used instead of Add.
        /// </summary>
        public void AddProductReplacement(ProductReplaceData replacement)
        {
            productReplacementList[replacement.oldProductID] = replacement;
            if (!string.IsNullOrEmpty(replacement.url))
            {
                // Runs as a coroutine on this component, so the image is only assigned if the
                // download finishes without an error.
                StartCoroutine(DownloadGoldOfferImage(replacement.url, (texture) =>
               {
                   replacement.Image = texture;
               }));
            }
        }

        public static GoldStoreManager Instance = null;

        GoldStorePopup goldStore;
        SlotVisualHelper visualHelper;

        /// <summary>
        /// Not read or written anywhere in this class.
        /// </summary>
        bool srEnabled = false;

        /// <summary>
        /// True from Awake until ResumePendingPurchases runs; while true, pending purchases
        /// reported for a logged-in user do not add gold in OnPendingPurchaseSucceeded.
        /// </summary>
        bool resumingPendingPurchasesAtStart;

        #region Country code Tier 2

        /// <summary>
        /// Comma-separated country codes; ReplaceItemByCountry tests the player's country code
        /// against it with a substring search.
        /// </summary>
        const string TIER2_COUNTRY_CODE = "LT,GE,MK,MU,NI,AL,AO,AG,AR,AM,AW,AZ,BS,BH,BD,BB,BY,BZ,BJ,BO,BA,BW,BR,BN,BG,BF,MM,BI,KH,CM,CV,CO,HR,CZ,TD,CL,CN,KM,CG,CD,CR,CI,CW,CY,DJ,DO,EC,EG,SV,EE,ET,FJ,GA,GM,GH,GR,GT,GN,GW,GY,HT,HN,IN,ID,IQ,JM,JO,KZ,KE,KI,KG,LA,LV,LB,LS,LR,MW,MY,MV,ML,MT,MH,MQ,MX,FM,MD,MN,ME,MA,MZ,NA,NP,NE,NG,OM,PK,PW,PA,PY,PE,PH,PL,SK,SI,RO,RU,RW,LC,VC,SN,RS,SC,SL,SB,ZA,SS,LK,SR,SZ,TJ,TZ,TH,TL,TG,TO,TT,TN,TR,TM,UG,UA,UY,UZ,VE,VN,ZM,DZ,CF,CU,GQ,ER,IR,KW,LY,MG,PG,SD,SY,YE,ZW,SO";

        #endregion
        /// <summary>
        /// Sets the startup state before any other component's Start can call into this instance; a
        /// later Awake on another instance replaces Instance.
        /// </summary>
        void Awake()
        {
            resumingPendingPurchasesAtStart = true;
            StatusText.AddStatusText("GoldStoreManager.Awake");
            Instance = this;
            goldStore = null;
            visualHelper = new SlotVisualHelper();
        }

        void Start()
        {
            StatusText.AddStatusText("GoldStoreManager.Start");
            // Subscribes to wallet balance changes; this relies on MainLoader having its Wallet
            // ready by Start.
            MainLoader.Instance.Wallet.Register(OnBalanceChange);
        }

        /// <summary>
        /// Must be called by the popup before any slot is built, because CreateSlots calls
        /// goldStore directly without a null check.
        /// </summary>
        public void OnGoldStoreOpen(GoldStorePopup goldStore)
        {
            this.goldStore = goldStore;
            Debug.Log("GoldStoreManager.Has Pending Purchases?" + PurchaseService.Instance.GetPurchaser().HasPendingPurchases);

            // GoldStore Events
            CreateSlots();
            JCGenericEvents.Inst().CustEvents.GoldStoreEvent
            (
                JCCustomEvents.GoldStoreEventType.View
            );
        }

        /// <summary>
        /// Yielding the WWW object suspends the coroutine until the request completes, then the
        /// request is disposed whether or not it succeeded.
        /// </summary>
        IEnumerator DownloadGoldOfferImage(string url, Action<Texture2D> callback)
        {
            WWW link = new WWW(url);
            yield return link;
            // A failed download leaves the replacement without an image.
            if (string.IsNullOrEmpty(link.error))
                callback(link.texture);
            link.Dispose();
        }

        string GetCurrencyCode(string sku)
        {
            string currencyCode =  PurchaseService.Instance.GetPurchaser().GetCurrencyCode(sku);

            // Falls back to "USD" when the purchaser has no currency code for the SKU.
            return (currencyCode == null) ? "USD" : currencyCode;
        }

        float GetOnlinePrice(string sku)
        {
            return PurchaseService.Instance.GetPurchaser().GetPrice(sku);
        }

        /// <summary>
        /// Clearing the popup reference stops later purchase callbacks from updating a closed
        /// popup.
        /// </summary>
        public void OnGoldStoreClosed()
        {
            goldStore = null;
            JCGenericEvents.Inst().CustEvents.GoldStoreEvent
            (
                JCCustomEvents.GoldStoreEventType.Exit
            );
        }

        private void OnBalanceChange(
            int newBalance,
            int addedValue,
            Wallet.GoldChangeReason reason)
        {
            // Debug purchases are ignored before the reason is examined.
            if (PurchaseService.IsDebugPurchase())
                return;

            switch (reason)
            {
                case Wallet.GoldChangeReason.DefaultSpend:
                    break;
                case Wallet.GoldChangeReason.SwrveOffer:
                    break;
                case Wallet.GoldChangeReason.GoldStore:
                case Wallet.GoldChangeReason.SROffer:
                    break;
            }
        }


        /// <summary>
        /// Handles purchases restored from the store; failures and cancellations only update the
        /// open popup, with true for failure and false for cancellation.
        /// </summary>
        public void OnPendingPurchaseSucceeded(PurchaseService.PurchaseCallbackData data)
        {
            Debug.Log("GoldStoreManager.OnPendingPurchaseSucceeded : " + data.status);

            if (data.status == PurchaseService.PurchaseStatus.Failure)
            {
                if (goldStore != null)
                {
                    goldStore.OnPurchaseFailed(true);
                }
            }
            else if (data.status == PurchaseService.PurchaseStatus.Cancelled)
            {
                if (goldStore != null)
                {
                    goldStore.OnPurchaseFailed(false);
                }
            }
            else
            {
                // Assumes the SKU exists in LocalProductDictionary; an unknown SKU throws
                // KeyNotFoundException.
                var purchaseItem = PurchaseService.Instance.GetPurchaser().LocalProductDictionary[data.pdata.sku];

                Debug.Log("GoldStoreManager.OnPendingPurchase Success : " + ServerUserManager.inst.IsLoggedIn + " : " + resumingPendingPurchasesAtStart);
                // Gold is added when the user is not logged in or when this is a resume started
                // after a failed purchase; for a logged-in user during the startup resume this
                // method adds nothing.
                if (!ServerUserManager.inst.IsLoggedIn || !resumingPendingPurchasesAtStart)
                {
                    // Credits QuantityAdjusted, whereas OnGoldStoreBuy credits Quantity for a
                    // direct purchase.
                    MainLoader.Instance.Wallet.AddGold(purchaseItem.QuantityAdjusted, Wallet.GoldChangeReason.GoldStore);
                    if (goldStore != null)
                    {
                        goldStore.OnPurchaseSuccess();
                    }
                }
            }
        }

        /// <summary>
        /// Use this function to purchase item that may not be located in the gold store
        /// </summary>
        /// <param name="productId"></param>
        public void PurchaseSpecialOffer(string productId)
        {
            // Looks the product up in the local dictionary and then uses the regular gold store
            // purchase path, so gold and offer notifications are handled the same way.
            var purchaser = PurchaseService.Instance.GetPurchaser();
            if (purchaser.LocalProductDictionary.ContainsKey(productId))
            {
                PurchaseItemData productItemData = purchaser.LocalProductDictionary[productId];
                OnGoldStoreBuy(productItemData);
            }
            else
            {
                Debug.LogError("Product ID " + productId + " not found on LocalProductDictionary!");
            }
        }

        /// <summary>
        /// Purchase item based by the item data inside the gold store
        /// </summary>
        /// <param name="purchaseItem"></param>
        public void OnGoldStoreBuy(PurchaseItemData purchaseItem)
        {

            // With automatic provisioning off, the success branch below adds the gold itself.
            PurchaseService.PurchaseOptions options = new PurchaseService.PurchaseOptions()
            {
                automaticProvision = false,
                channel = PurchaseService.PurchaseChannel.GoldStore
            };
            PurchaseService.Instance.PurchaseItem(purchaseItem.Id, options, (purchaseData) =>
            {

                switch (purchaseData.status)
                {
                    case PurchaseService.PurchaseStatus.Succcess:
                        Debug.LogWarning("GoalStoreManager:OnGoldStoreBuy " + purchaseItem.Id + " Succcess");
                        if (options.automaticProvision == false)
                        {
                            MainLoader.Instance.Wallet.AddGold(purchaseItem.Quantity, Wallet.GoldChangeReason.GoldStore);
                        }
                      
                        // Each IAP offer is told the purchased ID so it can react; other offer
                        // types and null entries are skipped.
                        foreach (var offer in currentOffers)
                        {
                            if (offer!=null && offer is IAPOfferData)
                            {
                                (offer as IAPOfferData).OnPurchaseSuccess(purchaseItem.Id);
                            }
                        }
                        if (goldStore != null)
                        {
                            goldStore.OnPurchaseSuccess();
                        }
                        break;
                    case PurchaseService.PurchaseStatus.Failure:
                        Debug.LogWarning("GoalStoreManager:OnGoldStoreBuy " + purchaseItem.Id + " Failure");

                        // After a failure, any purchases the purchaser still holds are resumed on
                        // the next frame through ResumePendingPurchases.
                        if (PurchaseService.Instance.GetPurchaser().HasPendingPurchases)
                        {
                            StartCoroutine(ResumePendingPurchases());
                        }
                        if (goldStore != null)
                        {
                            goldStore.OnPurchaseFailed(true);
                        }

                        break;
                    case PurchaseService.PurchaseStatus.Cancelled:
                        if (goldStore != null)
                        {
                            goldStore.OnPurchaseFailed(false);
                        }
                        break;
                    case PurchaseService.PurchaseStatus.NetworkError:
                        Debug.LogWarning("GoalStoreManager:OnGoldStoreBuy " + purchaseItem.Id + " NetworkError");
                        if (goldStore != null)
                        {
                            goldStore.OnNetworkError();
                        }
                        break;
                }
            });
        }

        /// <summary>
        /// Used to resume purchase when network error happens.
        /// </summary>
        /// <returns></returns>
        IEnumerator ResumePendingPurchases()
        {
            // Waits one frame before clearing the startup flag, so the resume happens after the
            // current purchase callback returns.
            yield return null;

            // From here on, restored purchases add gold even for a logged-in user.
            resumingPendingPurchasesAtStart = false;
            // Registers the pending purchase callback before fetching, so purchases found by the
            // fetch are routed to it.
            PurchaseService.Instance.SetPendingPurchaseCallback();
            PurchaseService.Instance.GetPurchaser().StoreFetch();
        }

        private void SwitchDynamicItems()
        {
            var purchaser = PurchaseService.Instance.GetPurchaser();
        }

        /// <summary>
        /// Replace any item in the gold store based on the player country code
        /// </summary>
        private void ReplaceItemByCountry()
        {
            // Swaps the 15-unit hard currency product for its tier 2 version when the player's
            // country is in the tier 2 list.
            var purchaser = PurchaseService.Instance.GetPurchaser();
            if (purchaser.ProductDictionary == null)
                return;

            // Skipped when no country code is known yet.
            if (!string.IsNullOrEmpty(GoogleTime.CountryCode) && TIER2_COUNTRY_CODE.Contains(GoogleTime.CountryCode))
            {
                var product = purchaser.LocalProductList.Find(i => i.Id == "hard.currency.15");
                if (product != null)
                {
                    // The list entry is renamed in place, so from this point LocalProductList
                    // contains the tier 2 ID instead of the original one.
                    product.Id = "jc.tier2.15";
                    // The price is read from the dictionary entry of the new tier 2 ID, which must
                    // exist or the lookup throws.
                    product.Price = purchaser.LocalProductDictionary[product.Id].Price;


                    // Offers that refer to the old ID are pointed at the tier 2 ID so later
                    // purchase notifications match.
                    foreach (var offer in currentOffers)
                    {
                        if (offer!=null && offer is IAPOfferData)
                        {
                            (offer as IAPOfferData).ReplaceProductID("hard.currency.15", "jc.tier2.15");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the popup's slots and needs goldStore set, as OnGoldStoreOpen does before calling
        /// it.
        /// </summary>
        private void CreateSlots()
        {
            var purchaser = PurchaseService.Instance.GetPurchaser();
            // Tells the purchaser the store opened, then reloads the default slot visuals so each
            // product index has a matching visual.
            purchaser.OnGoldStoreOpened();
            visualHelper.LoadDefaultSettings();

            List<SlotVisualHelper.SlotVisual> visuals = visualHelper.Slots;
            SwitchDynamicItems();
            // Runs before the loops, so the slots show the tier 2 product where it applies.
            ReplaceItemByCountry();
            // With store data present, prices and currency codes come from the purchaser;
            // otherwise the first five local products are shown without updating them.
            if (purchaser.ProductDictionary != null)
            {
                int visualIndex = 0;
                foreach (PurchaseItemData itemData in purchaser.LocalProductList)
                {
                    {
                        itemData.PriceTag = purchaser.GetPriceTag(itemData.Id);

                        itemData.CurrencyCode = purchaser.GetCurrencyCode(itemData.Id);
                    }

                    // A replacement shows the replacement product's data alongside the original
                    // item, using the slot visual only for its default background.
                    if (productReplacementList.ContainsKey(itemData.Id))
                    {
                        var replaceGoldStoreData = purchaser.LocalProductDictionary[productReplacementList[itemData.Id].productID];
                        replaceGoldStoreData.PriceTag = purchaser.GetPriceTag(productReplacementList[itemData.Id].productID);
                        replaceGoldStoreData.CurrencyCode = purchaser.GetCurrencyCode(productReplacementList[itemData.Id].productID);
                        
                        var slot = goldStore.AddSlotSimplified(replaceGoldStoreData, itemData);
                        slot.SetDefaultTexture(visuals[visualIndex].bg);
                        // The downloaded image is used only if it has arrived by the time the
                        // store opens.
                        if(productReplacementList[itemData.Id].Image != null)
                        {
                            slot.SetRegularTexture(productReplacementList[itemData.Id].Image);
                        }
                    }
                    else
                    {
                        // Amount is shown crossed out when the adjusted quantity differs, e.g.
                        // Quantity 100 and QuantityAdjusted 120 gives true with text "120".
                        visuals[visualIndex].crossedAmount = itemData.Quantity != itemData.QuantityAdjusted;
                        visuals[visualIndex].crossedAmountText = itemData.QuantityAdjusted.ToString();
                        // Price is crossed only if an adjusted tag exists, differs from the tag
                        // and the base price is lower, e.g. Price 4.99 and PriceAdjusted 9.99.
                        visuals[visualIndex].crossedPrice = !String.IsNullOrEmpty(itemData.PriceTagAdjusted) && itemData.PriceTag != itemData.PriceTagAdjusted && itemData.Price < itemData.PriceAdjusted;
                        visuals[visualIndex].crossedPriceText = itemData.PriceTagAdjusted;
                        goldStore.AddSlot
                        (
                            itemData,
                            visuals[visualIndex].UseBadge, visuals[visualIndex].BadgeDaisyType, visuals[visualIndex].BadgeGradStyle, visuals[visualIndex].BadgeRibbonType, visuals[visualIndex].BadgeRibbonGradStyle, visuals[visualIndex].BadgeText, visuals[visualIndex].BadgeTextColor, visuals[visualIndex].UseBand, visuals[visualIndex].BandGradStyle, visuals[visualIndex].BandText, visuals[visualIndex].BandTextColor,
                            true,
                            visuals[visualIndex].crossedAmount, visuals[visualIndex].crossedAmountText,
                            visuals[visualIndex].UsePromo, false, visuals[visualIndex].PromoText, visuals[visualIndex].PromoTextColor,
                            visuals[visualIndex].ButtonGrad, visuals[visualIndex].ButtonTextColor, visuals[visualIndex].crossedPrice, visuals[visualIndex].crossedPriceText, visuals[visualIndex].crossedPriceBgGrad
                            , visuals[visualIndex].bg
                        );
                    }
                    // The visual index advances for every product, replaced or not, so visuals
                    // stay aligned with product positions.
                    visualIndex++;

                    //Only 5 slots!!!!!
                    if (visualIndex == 5)
                        break;
                }
            }
            else
            {
                // Assumes at least five local products and five visuals; fewer makes the index
                // throw.
                for (int i = 0; i < 5; i++)
                {
                    var itemData = purchaser.LocalProductList[i];
                    

                    if (productReplacementList.ContainsKey(itemData.Id))
                    {
                        var replaceGoldStoreData = purchaser.LocalProductDictionary[productReplacementList[itemData.Id].productID];
                        var slot = goldStore.AddSlotSimplified(replaceGoldStoreData, itemData);
                        slot.SetDefaultTexture(visuals[i].bg);
                        if (productReplacementList[itemData.Id].Image != null)
                        {
                            slot.SetRegularTexture(productReplacementList[itemData.Id].Image);
                        }
                    }
                    else
                    {
                        // Unlike the branch above, this one passes the visual's PromoPlus value
                        // and leaves the crossed fields as loaded by LoadDefaultSettings.
                        goldStore.AddSlot
                        (
                            itemData,
                            visuals[i].UseBadge, visuals[i].BadgeDaisyType, visuals[i].BadgeGradStyle, visuals[i].BadgeRibbonType, visuals[i].BadgeRibbonGradStyle, visuals[i].BadgeText, visuals[i].BadgeTextColor, visuals[i].UseBand, visuals[i].BandGradStyle, visuals[i].BandText, visuals[i].BandTextColor,
                            true,
                            visuals[i].crossedAmount, visuals[i].crossedAmountText,
                            visuals[i].UsePromo, visuals[i].PromoPlus, visuals[i].PromoText, visuals[i].PromoTextColor,
                            visuals[i].ButtonGrad, visuals[i].ButtonTextColor, visuals[i].crossedPrice, visuals[i].crossedPriceText, visuals[i].crossedPriceBgGrad
                            , visuals[i].bg
                        );
                    }
                }
            }
        }

        /// <summary>
        /// Registers the pending purchase callback and starts a store fetch, like
        /// ResumePendingPurchases but without clearing the startup flag.
        /// </summary>
        public void FetchSlots()
        {
            var purchaser = PurchaseService.Instance.GetPurchaser();
            PurchaseService.Instance.SetPendingPurchaseCallback();
            purchaser.StoreFetch();
        }
    }
}
