/*
 * Configures one purchasable store slot: badge, band, amount text, buy button, promo image, and
 * optionally a row of reward icons and a sale countdown. Each setup method writes the public
 * fields and then calls UpdateVisuals, which copies them onto the referenced tk2d sprites and text
 * meshes and commits the text meshes. Colors are not set directly; GradToColor packs each gradient
 * style into the alpha channel of a white color. While an offer is attached, Update polls it each
 * frame to refresh the timer text or raise OnSaleEnded.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Update also runs in the editor; with no offer attached it does nothing there.
/// </summary>
[ExecuteInEditMode]
public class GoldStoreSlot : MonoBehaviour
{
    [Header ("Badge")]
    public bool badgeOn;
    public DaisyType daisy;
    public GradStyle daisyGrad;
    public RibbonType ribbon;
    public GradStyle ribbonGrad;
    public GradStyle ringGrad;
    public string badgeText;
    public Color badgeTextColor;

    [Header ("Band")]
    public bool bandOn;
    public GradStyle bandGrad;
    public string bandText;
    public Color bandTextColor;

    [Header ("Gold Amount")]
    public string amountText;
    public bool crossedAmount;
    public string crossedAmountText;
    
    [Header ("Buy Button")]
    public GradStyle buttonGrad;
    public string buttonText;
    public bool useGold;
    public bool crossedPrice;
    public string crossedPriceText;
    public GradStyle crossedPriceBgGrad;
    public Color buttonTextColor;

    [Header ("Image")]
    public PromoImage promoImage;
    /// <summary>
    /// UpdateVisuals indexes this array with (int)promoImage, so its order must follow PromoImage
    /// and it needs an entry for every member used.
    /// </summary>
    public string[] promoImageSprites;
    [Header ("SETUP. DO NOT MODIFY!")]
    public string[] daisySprites = new string[] { "Rosette01", "Rosette02", "Rosette03" };
    /// <summary>
    /// Indexed by (int)ribbon, so the order must match RibbonType: Big, Small, Twotail.
    /// </summary>
    public string[] badgeRibbonSprites = new string[] { "Ribbon02", "Ribbon03", "Ribbon06" };

    public enum DaisyType
    {
        Smooth,
        Sharp_Infrequent,
        Sharp_Frequent
    }

    /// <summary>
    /// The order of these members matters because GradToColor encodes each one by its numeric index.
    /// </summary>
    public enum GradStyle
    {
        Red_Fire,
        Cool_Blue,
        Deep_Sky,
        Green,
        Orange,
        Rose,
        UV,
        Sea,
        Paper_Blue,

        /// <summary>
        /// As indices 9 and 10, these encode to alpha 72 and 80 in GradToColor.
        /// </summary>
        TabActive,
        TabInactive
    }

    public enum RibbonType
    {
        Big,
        Small,
        Twotail
    }

    public enum PromoImage
    {
        Bg_A01,
        Bg_A02,
        Bg_A03,
        Bg_A04,
        Bg_A05
    }
    

    public GameObject badge, band, amount;

    public tk2dSprite buttonSprite;
    public tk2dSprite daisySprite, ribbonSprite, bandSprite;
    public tk2dSprite imgSprite;
    public SpriteRenderer customImgSprite;
    public MeshRenderer customImgMesh;

    public tk2dSprite ringSprite;

    public tk2dSprite crossedPriceBgSprite;

    public tk2dTextMesh badgeTextMesh;
    public tk2dTextMesh bandTextMesh;
    public tk2dTextMesh buttonTextMesh;
    public tk2dTextMesh amountTextMesh;
    public tk2dTextMesh crossedPriceTextMesh;

    [SerializeField]
    private v1.Button buyButton;
    public v1.Button BuyButton { get { return buyButton; } }

    public tk2dTextMesh crossedAmountTextMesh;

    /// <summary>
    /// UpdateVisuals chooses between these two local positions for the amount text, using
    /// AmountTextCrossPos whenever crossedAmount is set so the text can sit beside the struck-out
    /// old amount.
    /// </summary>
    public Vector3 AmountTextNormalPos;
    public Vector3 AmountTextCrossPos;

    /// <summary>
    /// Applies a fixed red sale style. It takes the item, both crossed flags and texts, and the
    /// promo image from the arguments, then redraws.
    /// </summary>
    public void SetupSlot (v1.PurchaseItemData purchaseItemData, bool useBadge, DaisyType badgeDaisyType, GradStyle badgeGradStyle, RibbonType badgeRibbonType, GradStyle badgeRibbonGradStyle, string badgeText, Color badgeTextColor, bool useBand, GradStyle bandGradStyle, string bandText, Color bandTextColor, bool useAmount, bool crossedAmount, string crossedAmountText, bool usePromo, bool promoPlus, string promoText, Color promoTextColor, GradStyle buttonGrad, Color buttonTextColor, bool crossedPrice, string crossedPriceText, GradStyle crossedPriceBgGrad, PromoImage image)
    {
        // This must be assigned before GetPriceText runs below, because GetPriceText reads it.
        PurchaseItemData = purchaseItemData;
        
        // The badge appears when either discount is shown; for example, crossedAmount false with
        // crossedPrice true still shows the "Sale!" badge.
        badgeOn = crossedAmount || crossedPrice;
        this.daisy = DaisyType.Sharp_Frequent;
        this.daisyGrad = GradStyle.Red_Fire;
        this.ribbon = RibbonType.Twotail;
        this.ribbonGrad = GradStyle.Red_Fire;
        this.ringGrad = GradStyle.Orange;
        this.badgeText = "Sale!";
        this.badgeTextColor = Color.white;
        this.bandOn = false;
        this.bandGrad = GradStyle.Red_Fire;
        this.bandText = string.Empty;
        this.bandTextColor = Color.white;
        this.amountText = purchaseItemData.Quantity.ToString();
        this.crossedAmount = crossedAmount;
        this.crossedAmountText = crossedAmountText;
        this.crossedPriceBgGrad = GradStyle.Red_Fire;
        this.buttonGrad = GradStyle.Red_Fire;
        this.buttonText = GetPriceText();
        this.buttonTextColor = Color.white;
        this.crossedPrice = crossedPrice;
        this.crossedPriceText = crossedPriceText;
        this.promoImage = image;
        UpdateVisuals();
    }

    public void SetDefaultTexture (PromoImage image)
    {
        this.promoImage = image;
        this.UpdateVisuals();
    }

    /// <summary>
    /// Builds a sprite centered on its pivot at one pixel per unit, then scales it to fill 560 by
    /// 150 local units. For example, a 1120x300 texture gets a scale of 0.5 on both axes. A null
    /// texture leaves the current image untouched.
    /// </summary>
    public void SetSalesTexture(Texture2D texture)
    {
        if (texture == null)
            return;
        customImgSprite.sprite = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height),
            new Vector2(0.5f, 0.5f), 1f);
        customImgSprite.transform.localScale = new Vector3(560f / texture.width, 150f / texture.height);
    }

    /// <summary>
    /// Passing null keeps any timer set earlier; Update writes the countdown only when a timer is
    /// present.
    /// </summary>
    public void SetupTimer(tk2dTextMesh timer = null)
    {
        if (timer != null)
            _timer = timer;
    }

    public void SetRegularTexture(Texture2D texture)
    {
        customImgMesh.gameObject.SetActive(true);
        customImgMesh.material.mainTexture = texture;
    }

	//========================= Used by other than it's own gold store 
	public void SetupSlotSimplified(v1.PurchaseItemData purchaseItemData, v1.PurchaseItemData oldItemData, GradStyle? buttonGrad, GradStyle? crossedPriceBgGrad, List<v1.Reward> rewardList = null, v2.BaseOfferData offer = null)
	{
        saleOfferData = offer;
		PurchaseItemData = purchaseItemData;
		// Both flags are cleared first so strikethroughs from an earlier setup disappear when
		// oldItemData is null or is not beaten.
		crossedPrice = crossedAmount = false;

        // The plain gold amount is shown by default; SetupRewardList below switches to the reward
        // row instead when a list is given.
        goldAmountGrp.SetActive(true);
        rewardGrp.SetActive(false);
        useGold = false;

		if (oldItemData != null) {
			if (purchaseItemData.Quantity > oldItemData.Quantity) {
				crossedAmount = true;
                crossedAmountText = oldItemData.Quantity.ToString("N0", v1.Localization.ci);
			}
				
			if (purchaseItemData.Price < oldItemData.Price) {
				crossedPrice = true;
				crossedPriceText = oldItemData.PriceTag;
			}
		}

		amountText = purchaseItemData.Quantity.ToString();
		buttonText = GetPriceText ();

		// A null gradient keeps whatever button gradient the slot already had.
		if (buttonGrad != null) {
			this.buttonGrad = buttonGrad.Value;
		}

		if (crossedPriceBgGrad != null) {
			this.crossedPriceBgGrad = crossedPriceBgGrad.Value;
		}

        // Set reward display if exist
        if (rewardList != null)
            SetupRewardList(rewardList, purchaseItemData.Quantity);

        UpdateVisuals();
	}

    // Used by buy booster
    public void SetupBuyBoosterSlot(int goldPrice, List<v1.Reward> rewardList, GradStyle? buttonGrad, GradStyle? crossedPriceBgGrad, v2.BaseOfferData offer = null)
    {
        saleOfferData = offer;

        // no crossed info available or used yet
        crossedPrice = crossedAmount = false;
        useGold = true;
        buttonText = goldPrice.ToString();

        if (buttonGrad != null)
        {
            this.buttonGrad = buttonGrad.Value;
        }

        if (crossedPriceBgGrad != null)
        {
            this.crossedPriceBgGrad = crossedPriceBgGrad.Value;
        }

        // Set reward display if exist
        SetupRewardList(rewardList);

        UpdateVisuals();
    }

    /// <summary>
    /// Money-priced booster slot: the button shows the item's PriceTag or currency plus price, and
    /// the reward row always replaces the plain amount.
    /// </summary>
    public void SetupBuyBoosterSlot(v1.PurchaseItemData purchaseItemData, List<v1.Reward> rewardList, GradStyle? buttonGrad, GradStyle? crossedPriceBgGrad, v2.BaseOfferData offer = null)
    {
        saleOfferData = offer;
        PurchaseItemData = purchaseItemData;

        // no crossed info available or used yet
        crossedPrice = crossedAmount = false;
        useGold = false;

        amountText = purchaseItemData.Quantity.ToString();
        buttonText = GetPriceText();

        if (buttonGrad != null)
        {
            this.buttonGrad = buttonGrad.Value;
        }

        if (crossedPriceBgGrad != null)
        {
            this.crossedPriceBgGrad = crossedPriceBgGrad.Value;
        }

        // Set reward display if exist
        SetupRewardList(rewardList);

        UpdateVisuals();
    }

    /// <summary>
    /// Forwards the press to the attached offer; without an offer nothing happens.
    /// </summary>
    public void OnOfferBuyButtonPressed(v1.GoldStorePopup popup)
    {
        if (saleOfferData != null)
            saleOfferData.OnBuyButtonPressed(popup);
    }

	/// <summary>
	/// Replaces the plain amount with one prefab instance per reward under rewardGrp. The list is
	/// copied so that appending the gold entry leaves the caller's list unchanged. A positive
	/// showGoldAmount appends a GOLD reward at the end, so 3 rewards plus 500 gold make 4 icons.
	/// </summary>
	void SetupRewardList(List<v1.Reward> rewardList, int showGoldAmount = 0)
	{
        List<v1.Reward> showList = new List<v1.Reward>(rewardList);
        goldAmountGrp.SetActive(false);
        rewardGrp.SetActive(true);

        if (showGoldAmount > 0)
        {
            v1.Reward goldReward = new v1.Reward();
            goldReward.RewardType = v1.RewardType.GOLD;
            goldReward.Value = showGoldAmount;
            showList.Add(goldReward);
        }

		foreach (var reward in showList)
		{
			var itemCtrl = GameObject.Instantiate(goldStoreRewardPrefab) as Transform;
			itemCtrl.SetParent (rewardGrp.transform);

			itemCtrl.localPosition = Vector3.zero;
			itemCtrl.localEulerAngles = Vector3.zero;
			itemCtrl.localScale = Vector3.one;

			// The prefab must have children named "Sprite", "Amount" and "+", or Find returns null
			// here.
			var itemSprite = itemCtrl.Find ("Sprite").GetComponent<tk2dSpriteAnimator> ();
			// The animation clip name comes from the reward type through
			// SeasonalUtils.GetClipString.
			itemSprite.Play (v1.SeasonalUtils.GetClipString(reward.RewardType));

			var itemText = itemCtrl.Find ("Amount").GetComponent<tk2dTextMesh> ();
			itemText.text = reward.Value.ToString ();
		}

		// Hides the "+" separator on the first child so separators appear only between items.
		if (rewardGrp.transform.childCount > 0)
		{
			rewardGrp.transform.GetChild (0).Find ("+").gameObject.SetActive (false);
		}

        // Set Alignment
        rewardGrp.GetComponent<AutoAlignment>().Align();
	}

    /// <summary>
    /// Builds the reward row from a comma-separated string of "clip-amount" pairs. For example,
    /// "_hero-1,GOLD-111" with showGoldAmount 50 becomes "_hero-1,GOLD-111,GOLD-50" and produces
    /// three items. The part before '-' is played as the clip name and the part after is shown as
    /// text, so every entry must contain '-'.
    /// </summary>
    void TestRewardList(string rewardConfig, int showGoldAmount = 0)
    {
        //format "_hero-1,GOLD-111"
        if (string.IsNullOrEmpty(rewardConfig))
            return;

        goldAmountGrp.SetActive(false);
        rewardGrp.SetActive(true);

        //add gold amount to
        if (showGoldAmount > 0)
            rewardConfig += ",GOLD-" + showGoldAmount;

        string[] rewards = rewardConfig.Split(',');
        foreach (var item in rewards)
        {
            string[] rewardItem = item.Split('-');
            var itemCtrl = GameObject.Instantiate(goldStoreRewardPrefab) as Transform;
            itemCtrl.SetParent(rewardGrp.transform);

            itemCtrl.localPosition = Vector3.zero;
            itemCtrl.localEulerAngles = Vector3.zero;
            itemCtrl.localScale = Vector3.one;

            var itemSprite = itemCtrl.Find("Sprite").GetComponent<tk2dSpriteAnimator>();
            itemSprite.Play(rewardItem[0]);

            var itemText = itemCtrl.Find("Amount").GetComponent<tk2dTextMesh>();
            itemText.text = rewardItem[1];
        }

        if (rewardGrp.transform.childCount > 0)
        {
            rewardGrp.transform.GetChild(0).Find("+").gameObject.SetActive(false);
        }

        // Set Alignment
        rewardGrp.GetComponent<AutoAlignment>().Align();
    }

    /// <summary>
    /// While an offer is attached, OnSaleEnded is invoked on every frame that the offer reports
    /// inactive, so handlers must tolerate repeated calls.
    /// </summary>
    void Update()
    {
        if (saleOfferData != null)
        {
            if (!saleOfferData.IsActive)
            {
                if (OnSaleEnded != null)
                    OnSaleEnded();
            }
            else
            { 
                var time = saleOfferData.TimeRemaining;

                if (_timer != null)
                {
                    string output = string.Empty;
                    // TotalDays is truncated to whole days, while Hours, Minutes and Seconds are
                    // the 0–59 (or 0–23) components. So 1 day 5 hours shows "1D 5H", 3h 12m shows
                    // "3H 12M", and 0h 4m 9s shows "4M 9S".
                    var day = (int)time.TotalDays;
                    var hour = time.Hours;

                    if (day > 0)
                    {
                        output = day + "D " + hour + "H";
                    }
                    else
                    {
                        var minute = time.Minutes;
                        if (hour > 0)
                        {
                            output = hour + "H " + minute + "M";
                        }
                        else
                        {
                            var second = time.Seconds;
                            output = minute + "M " + second + "S";
                        }
                    }

                    _timer.text = output;
                }
            }
        }
    }

    //for sales offer, how they want to display the price
	string GetPriceText()
	{
		if (PurchaseItemData.PriceTag != null)
			return PurchaseItemData.PriceTag;
		else
			return PurchaseItemData.CurrencyCode + PurchaseItemData.Price;
	}

	/// <summary>
	/// Applies all fields in a fixed order: sprite choices and visibility first, then colors, then
	/// texts, then the gold icon layout, then Commit so the tk2d text meshes rebuild with the new
	/// text and color. buttonTextMesh is used without a null check in the layout block, so it must
	/// be assigned.
	/// </summary>
	private void UpdateVisuals()
	{
		if (daisySprite != null)
		{
			daisySprite.SetSprite(this.daisySprites[(int)daisy]);
		}

		if (ribbonSprite != null)
		{
			ribbonSprite.SetSprite (this.badgeRibbonSprites [(int)ribbon]);
		}

		if (imgSprite != null) {

			imgSprite.SetSprite (this.promoImageSprites [(int)promoImage]);
		}

		if (badge != null) 
		{
			badge.SetActive (badgeOn);
		}

		if (band != null) 
		{
            band.SetActive(bandOn);
		}

        if (crossedPriceTextMesh != null)
            crossedPriceTextMesh.gameObject.SetActive(crossedPrice);

        if (crossedAmountTextMesh != null)
            crossedAmountTextMesh.gameObject.SetActive(crossedAmount);

        // Set color
        if (buttonSprite != null)
        {
            // When grads are "fire", they might change colors. Control variations with gradient value.
            buttonSprite.color = GradToColor(buttonGrad);
        }

        if (daisySprite != null)
        {
            // When grads are "fire", they might change colors. Control variations with gradient value.
            daisySprite.color = GradToColor(daisyGrad);
        }

        if (ribbonSprite != null)
        {
            // When grads are "fire", they might change colors. Control variations with gradient value.
            ribbonSprite.color = GradToColor(ribbonGrad);
        }

        if (bandSprite != null)
        {
            // When grads are "fire", they might change colors. Control variations with gradient value.
            bandSprite.color = GradToColor(bandGrad);
        }

        if (ringSprite != null)
        {
            // When grads are "fire", they might change colors. Control variations with gradient value.
            ringSprite.color = GradToColor(ringGrad);
        }

        if (crossedPriceBgSprite != null)
        {
            // When grads are "fire", they might change colors. Control variations with gradient value.
            crossedPriceBgSprite.color = GradToColor(crossedPriceBgGrad);
        }

        if (badgeTextMesh != null)
        {
            badgeTextMesh.color = badgeTextColor;
        }

        if (bandTextMesh != null)
        {
            bandTextMesh.color = bandTextColor;
        }

        if (buttonTextMesh != null)
        {
            buttonTextMesh.color = buttonTextColor;
        }

        // Set Text
        if (badgeOn && badgeTextMesh != null)
        {
            badgeTextMesh.text = badgeText.ToUpper();
        }

        if (bandOn && bandTextMesh != null)
        {
            bandTextMesh.text = bandText.ToUpper();
        }

        if (crossedPrice && crossedPriceTextMesh != null)
        {
            crossedPriceTextMesh.text = crossedPriceText.ToUpper();
        }

        if (crossedAmount)
        {
            if (crossedAmountTextMesh != null)
            {
                crossedAmountTextMesh.text = crossedAmountText.ToUpper();
            }

            if (amountTextMesh != null)
            {
                amountTextMesh.transform.localPosition = AmountTextCrossPos;   
            }
        }
        else
        {
            if (amountTextMesh != null)
            {
                amountTextMesh.transform.localPosition = AmountTextNormalPos;
            }
        }

        if (useGold && goldicon != null)
        {
            goldicon.SetActive(true);

            // Centers the icon and price as a pair on the button. For example, a 100-unit-wide
            // string gives buttonTextX 120 after the 20-unit adjustment, so the icon moves to x
            // -60; with a 40-unit icon, the text moves to x 20. The string is measured directly,
            // so this works before the mesh text is set below.
            const int adjustShift = 2;
            float goldIconX = goldicon.GetComponent<tk2dSprite>().GetBounds().size.x;
            float spacing = 0;
            float buttonTextX = buttonTextMesh.GetEstimatedMeshBoundsForString(buttonText).size.x + adjustShift * 10;

            goldicon.transform.localPosition = new Vector3(-(buttonTextX + spacing) / 2, goldicon.transform.localPosition.y, goldicon.transform.localPosition.z);
            buttonTextMesh.transform.localPosition = new Vector3((goldIconX + spacing) / 2, buttonTextMesh.transform.localPosition.y, buttonTextMesh.transform.localPosition.z);
        }
        else
        {
            if (goldicon != null)
            {
                goldicon.SetActive(false);
            }

            // Without a gold icon, the price is recentered at x 0, which also undoes an earlier
            // gold layout.
            buttonTextMesh.transform.localPosition = new Vector3(0, buttonTextMesh.transform.localPosition.y, buttonTextMesh.transform.localPosition.z);
        }

        if (buttonTextMesh != null)
        {
            buttonTextMesh.text = buttonText.ToUpper();
        }

        if (amountTextMesh != null)
        {
            amountTextMesh.text = amountText.ToUpper();
        }

        // Generate

        if (badgeTextMesh != null)
        {
            badgeTextMesh.Commit();
        }

        if (bandTextMesh != null)
        {
            bandTextMesh.Commit();
        }

        if (buttonTextMesh != null)
        {
            buttonTextMesh.Commit();
        }

        if (amountTextMesh != null)
        {
            amountTextMesh.Commit();
        }
	}

    /// <summary>
    /// Returns white with alpha equal to the enum index times 8. For example, Red_Fire gives 0,
    /// Orange gives 32 and TabInactive gives 80. The byte cast wraps at 256, so GradStyle must stay
    /// under 32 members to keep every value distinct.
    /// </summary>
    Color GradToColor(GradStyle grad)
    {
        return new Color32(255, 255, 255, (byte)((int)grad * 8));
    }

    /// <summary>
    /// Set by every setup method that takes item data; the gold-price booster overload keeps the
    /// previous value.
    /// </summary>
    public v1.PurchaseItemData PurchaseItemData { get; private set; }

    [Header("Sales Slot Specific")]
    public GameObject goldicon;
    /// <summary>
    /// Only one of these two groups is shown: the plain amount, or the reward row built by
    /// SetupRewardList.
    /// </summary>
    public GameObject goldAmountGrp, rewardGrp;

    public Transform goldStoreRewardPrefab;

    public string testRewardConfig;
    public int testExtraGold;
    public bool runTest;

    /// <summary>
    /// Invoked from Update while an attached offer is inactive.
    /// </summary>
    public Action OnSaleEnded;

    /// <summary>
    /// A null value turns off the timer and end checks in Update, and button forwarding. Every
    /// setup method except SetupSlot overwrites it, clearing it when no offer is passed.
    /// </summary>
    private v2.BaseOfferData saleOfferData;

    #region TIMER

    /// <summary>
    /// Set only through SetupTimer; Update writes the countdown text into it.
    /// </summary>
    tk2dTextMesh _timer;

    Bounds promoBounds;

    #endregion
}
