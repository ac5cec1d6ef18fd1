/*
 * Drives the look of one gold store slot from a set of fields and packages its product for
 * purchase. At runtime SetupSlot copies every argument into the serialized fields and redraws. In
 * the editor, OnValidate redraws from the same fields when the test flag is on, so both paths
 * share one state. UpdateSlotVisual shows or hides the bonus, promotion, discount and old-price
 * parts and swaps badge sprites through SpriteManager lookups. It then scales the slot for
 * emphasis. GetPurchaseItemData reads ProductId, the shown price text, Price and GoldAmount, so it
 * reflects the last redraw.
 */
using UnityEngine;
using System.Globalization;

/// <summary>
/// Attach this script to GoldStoreSlot_TEMPLATE Prefab
/// and don't touch any field marked as "Don't Touch These"
/// in inspector
/// 
/// for testing purpose, use "Test Customization"
/// fileds to make visual changes directly in
/// editor's inspector
/// </summary>

namespace v2
{
    public class GoldStoreSlot_TEMPLATE : MonoBehaviour
    {
        /// <summary>
        /// These fields are the test inputs and also the live state that SetupSlot writes;
        /// UpdateSlotVisual reads only these, never its arguments.
        /// </summary>
        [Header("Test Customization")]
        [SerializeField] private bool EnableTest;
        /// <summary>
        /// Shown as the gold text and passed on as Quantity in GetPurchaseItemData.
        /// </summary>
        [SerializeField] private int GoldAmount;
        [SerializeField] private string MainImgKey;

        [SerializeField] private string BonusGrpKey;
        [SerializeField] private string BonusColorKey;
        /// <summary>
        /// Must start with six hex digits in RRGGBB order with no leading '#', since HexToColor
        /// slices fixed positions; it is read only when BonusTextString is non-empty.
        /// </summary>
        [SerializeField] private string BonusTextColorHex;
        [SerializeField] private string BonusTextString;

        [SerializeField] private string PromotionGrpKey;
        [SerializeField] private string PromotionColorKey;
        [SerializeField] private string PromotionTextColorHex;
        [SerializeField] private string PromotionTextString;

        [SerializeField] private string ButtonColorKey;
        /// <summary>
        /// Shown verbatim as the price text and also parsed as a number for purchase data, so it
        /// must stay a plain dot-decimal number.
        /// </summary>
        [SerializeField] private string Price;
        /// <summary>
        /// A non-empty value splits the price area into two lines; empty hides the old price.
        /// </summary>
        [SerializeField] private string OldPrice;
        /// <summary>
        /// Empty hides the whole discount tag.
        /// </summary>
        [SerializeField] private string DiscountTagString;

        [SerializeField] private bool DoLeadingButton;
        [SerializeField] private bool DoEmphasize;

        /// <summary>
        /// References into the prefab's children; UpdateSlotVisual dereferences each of them, so
        /// all must be assigned before a redraw.
        /// </summary>
        [Header("Don't Touch These")]
        [SerializeField] private tk2dSprite mainImage;
        /// <summary>
        /// Each entry whose key equals BonusGrpKey is shown with the bonus text, and every other
        /// entry is hidden.
        /// </summary>
        [SerializeField] private GoldStoreDynamicContent[] bonusDynamicContent;
        [SerializeField] private GoldStoreDynamicContent[] promotionDynamicContent;
        [SerializeField] private tk2dTextMesh textGoldAmount;
        [SerializeField] private TextCtrl textPromotion;
        [SerializeField] private TextCtrl textPrice;
        [SerializeField] private TextCtrl textOldPrice;
        /// <summary>
        /// Only receives the colour sprite from ButtonColorKey, while the field below carries the
        /// animation flag and is the one exposed publicly.
        /// </summary>
        [SerializeField] private v1.Button btn;
        [SerializeField] private v1.Button button;
        [SerializeField] private TextCtrl discountText;
        [SerializeField] private GameObject discountTag;
        [SerializeField] private tk2dSprite bonus_flagMain;
        [SerializeField] private tk2dSprite bonus_flagBot;
        [SerializeField] private tk2dSprite bonus_flagTop;
        [SerializeField] private tk2dSprite bonus_cornerRib;
        [SerializeField] private tk2dSprite bonus_starSmall;
        [SerializeField] private tk2dSprite promotion_centerRib;
        [SerializeField] private tk2dSprite promotion_starBig;
        [SerializeField] private GameObject auraEffect;
        [SerializeField] private Transform mainBg;

        /// <summary>
        /// Exposes the animated button field, not the one recoloured by ButtonColorKey.
        /// </summary>
        public v1.Button Button { get { return this.button; } }
        /// <summary>
        /// Set only by SetupSlot, so inspector-only testing leaves it at its last value.
        /// </summary>
        public string ProductId { get; private set; }
        public string CrossedOutProductID { get; private set; }

        public void SetupSlot(string productId,
              int goldAmount,
              string mainImgKey,

              string bonusGrpKey,
              string bonusColorKey,
              string bonusTextColorHex,
              string bonusTextString,

              string promotionGrpKey,
              string promotionColorKey,
              string promotionTextColorHex,
              string promotionTextString,

              string buttonColorKey,
              string price,
              string oldPrice,
              string discountTagString,

              bool doLeadingButton,
              bool doEmphasize)
        {
            this.ProductId = productId;
            this.GoldAmount = goldAmount;
            this.MainImgKey = mainImgKey;

            this.BonusGrpKey = bonusGrpKey;
            this.BonusColorKey = bonusColorKey;
            this.BonusTextColorHex = bonusTextColorHex;
            this.BonusTextString = bonusTextString;

            this.PromotionGrpKey = promotionGrpKey;
            this.PromotionColorKey = promotionColorKey;
            this.PromotionTextColorHex = promotionTextColorHex;
            this.PromotionTextString = promotionTextString;

            this.ButtonColorKey = buttonColorKey;
            this.Price = price;
            this.OldPrice = oldPrice;
            this.DiscountTagString = discountTagString;
            this.DoLeadingButton = doLeadingButton;
            this.DoEmphasize = doEmphasize;

            // The redraw runs after all fields are assigned, so the order of the assignments above
            // does not matter.
            this.UpdateSlotVisual();
        }

        /// <summary>
        /// Unity calls this in the editor when inspector values change; with the test flag off,
        /// edits to the test fields do not redraw until the next SetupSlot.
        /// </summary>
        void OnValidate()
        {
            if (EnableTest == false)
                return;

            this.UpdateSlotVisual();
        }

        void UpdateSlotVisual()
        {
            this.textGoldAmount.text = this.GoldAmount.ToString();

            this.btn.UpdateSprite(this.ButtonColorKey);
            // Looks up a child named "Anim" by name; if it is absent, Find returns null and
            // GetComponent throws, stopping the rest of the redraw.
            this.button.transform.Find("Anim").GetComponent<Animator>().SetBool("DoLeadingAnimation", DoLeadingButton);
            this.button.DoLeadingAnimation = this.DoLeadingButton;

            // Bonus parts appear only when there is text; a group key with empty text still hides
            // every group.
            if (!string.IsNullOrEmpty(this.BonusTextString))
            {
                for (int i = 0; i < this.bonusDynamicContent.Length; i++)
                {
                    // Plain string equality, so the match is exact and case-sensitive; if no key
                    // matches, all groups are hidden but the bonus sprites below are still
                    // swapped.
                    if (this.bonusDynamicContent[i].key == this.BonusGrpKey)
                    {
                        this.bonusDynamicContent[i].group.gameObject.SetActive(true);
                        this.bonusDynamicContent[i].text.Text = this.BonusTextString;
                        // The colour is parsed on every redraw; a hex string shorter than six
                        // characters or with non-hex digits throws here and leaves later parts of
                        // the slot unchanged.
                        this.bonusDynamicContent[i].text.SetColor(this.HexToColor(this.BonusTextColorHex));
                    }
                    else
                    {
                        this.bonusDynamicContent[i].group.gameObject.SetActive(false);
                    }
                }

                // Sprite keys are built as prefix plus colour key. For example, colour key "Red"
                // gives "FlagMain_Red". The slot's own sprites take on the looks found.
                this.ShowSprite(this.bonus_flagMain, SpriteManager.GetSpriteByKey("FlagMain_" + this.BonusColorKey, SpriteManager.Category.DynamicContentAsset));
                this.ShowSprite(this.bonus_flagBot, SpriteManager.GetSpriteByKey("FlagBottom_" + this.BonusColorKey, SpriteManager.Category.DynamicContentAsset));
                this.ShowSprite(this.bonus_flagTop, SpriteManager.GetSpriteByKey("FlagTop_" + this.BonusColorKey, SpriteManager.Category.DynamicContentAsset));
                this.ShowSprite(this.bonus_cornerRib, SpriteManager.GetSpriteByKey("CornerRibbon_" + this.BonusColorKey, SpriteManager.Category.DynamicContentAsset));
                this.ShowSprite(this.bonus_starSmall, SpriteManager.GetSpriteByKey("SmallStar_" + this.BonusColorKey, SpriteManager.Category.DynamicContentAsset));
            }
            else
            {
                // Only the groups are hidden here; the bonus sprites keep whatever look the last
                // redraw gave them.
                for (int i = 0; i < this.bonusDynamicContent.Length; i++)
                {
                    this.bonusDynamicContent[i].group.gameObject.SetActive(false);
                }
            }

            // Same scheme as the bonus block, keyed by PromotionGrpKey and PromotionColorKey.
            if (!string.IsNullOrEmpty(this.PromotionTextString))
            {
                for (int i = 0; i < this.promotionDynamicContent.Length; i++)
                {
                    if (this.promotionDynamicContent[i].key == this.PromotionGrpKey)
                    {
                        this.promotionDynamicContent[i].group.gameObject.SetActive(true);
                        this.promotionDynamicContent[i].text.Text = this.PromotionTextString;
                        this.promotionDynamicContent[i].text.SetColor(this.HexToColor(this.PromotionTextColorHex));
                    }
                    else
                    {
                        this.promotionDynamicContent[i].group.gameObject.SetActive(false);
                    }
                }

                this.ShowSprite(this.promotion_centerRib, SpriteManager.GetSpriteByKey("CenterRibbon_" + this.PromotionColorKey, SpriteManager.Category.DynamicContentAsset));
                this.ShowSprite(this.promotion_starBig, SpriteManager.GetSpriteByKey("BigStar_" + this.PromotionColorKey, SpriteManager.Category.DynamicContentAsset));
            }
            else
            {
                for (int i = 0; i < this.promotionDynamicContent.Length; i++)
                {
                    this.promotionDynamicContent[i].group.gameObject.SetActive(false);
                }
            }

            if (!string.IsNullOrEmpty(this.DiscountTagString))
            {
                this.discountTag.SetActive(true);
                this.discountText.Text = this.DiscountTagString;
            }
            else
            {
                this.discountTag.SetActive(false);
            }

            this.textPrice.Text = this.Price;
            // With an old price, for example "2.99", the new price sits at y 18 and the old one at
            // y -18; without it, the price is centred at y 0. Both keep their own z.
            if (!string.IsNullOrEmpty(this.OldPrice))
            {
                this.textPrice.transform.localPosition = new Vector3(0f, 18f, this.textPrice.transform.localPosition.z);
                this.textOldPrice.transform.localPosition = new Vector3(0f, -18f, this.textOldPrice.transform.localPosition.z);
                this.textOldPrice.gameObject.SetActive(true);
                this.textOldPrice.Text = this.OldPrice;
            }
            else
            {
                this.textPrice.transform.localPosition = new Vector3(0f, 0f, this.textPrice.transform.localPosition.z);
                this.textOldPrice.gameObject.SetActive(false);
            }

            // The main image is looked up in the Generic category, unlike the badge sprites, and
            // keeps its current sprite when the key is not found.
            this.ShowSprite(this.mainImage, SpriteManager.GetSpriteByKey(this.MainImgKey, SpriteManager.Category.Generic));

            // Emphasis scales x and y by 1.1 and leaves z at 1.
            this.transform.localScale = this.DoEmphasize == true ? new Vector3(1.1f, 1.1f, 1f) : Vector3.one;
            this.auraEffect.SetActive(this.DoEmphasize);
            // Only z moves: -3.5 when emphasised, otherwise -3, keeping x and y.
            this.mainBg.localPosition = new Vector3(this.mainBg.localPosition.x, this.mainBg.localPosition.y, this.DoEmphasize == true ? -3.5f : -3f);
        }

        /// <summary>
        /// Gives a sprite of the slot the look of the sprite found for a key; with none found it
        /// keeps its own.
        /// </summary>
        void ShowSprite(tk2dSprite shown, tk2dSprite found)
        {
            // With no sprite found, the shown sprite keeps its previous look, so an unknown colour
            // key leaves the last colour in place.
            if (found != null)
                shown.SetSprite(found.Collection, found.spriteId);
        }

        /// <summary>
        /// Characters past the sixth are ignored. Worked example: "FF8000" gives r 255, g 128, b 0,
        /// which is about (1, 0.502, 0); the three-argument Color sets alpha to 1.
        /// </summary>
        Color HexToColor(string hex)
        {
            byte r = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
            byte g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
            byte b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
            return new Color(r / 255f, g / 255f, b / 255f);
        }

        /// <summary>
        /// Price is parsed with a dot as the decimal mark whatever the culture, so it must be a
        /// plain number such as "1.99" or this throws. The displayed price text is passed as Name, and
        /// Index is always 0.
        /// </summary>
        public v1.PurchaseItemData GetPurchaseItemData()
        {
            // Quantity comes from GoldAmount, so a slot never set up or redrawn reports whatever
            // the inspector holds.
            return new v1.PurchaseItemData()
            {
                Id = this.ProductId,
                Name = this.textPrice.Text,
                Index = 0,
                Price = float.Parse(Price, CultureInfo.InvariantCulture),
                Quantity = this.GoldAmount,
            };
        }

        /// <summary>
        /// Serializable so the content arrays can be filled in the inspector.
        /// </summary>
        [System.Serializable]
        public class GoldStoreDynamicContent
        {
            /// <summary>
            /// Compared against BonusGrpKey or PromotionGrpKey to choose which group is shown.
            /// </summary>
            public string key;
            public GameObject group;
            public TextCtrl text;
        }
    }
}
