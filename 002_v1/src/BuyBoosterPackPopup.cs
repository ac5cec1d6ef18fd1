/*
 * Runs a popup that sells a three-unit pack of one in-game booster for gold and, after a purchase,
 * activates that booster on the board. Init turns the parameter into the booster type, and Start
 * builds the UI from it, so Init has to run first. A purchase either completes right away or goes
 * through the store popup and retries when the store calls back with the "InGameBooster" tag. A
 * successful purchase sets isPurchase and despawns the popup. DespawnPopup then waits briefly,
 * activates the booster and reports "CloseAndActivate" instead of "Close".
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using v1;

public class BuyBoosterPackPopup : BaseMediumTwoPopup
{
    /// <summary>
    /// Number of single boosters one pack grants. Both the gift count and the name-list loop in
    /// addBoosterAndDeductGold use it.
    /// </summary>
    private const int TOTAL_ITEM_INPACK = 3;

    private Button buttonClose;
    private Button buttonPurchase;

    /// <summary>
    /// Set by Init. It chooses the icon clip, the pack entry whose price is charged, and the
    /// booster activated after a purchase.
    /// </summary>
    private BoosterTypeDef boostertype;

    private tk2dSpriteAnimator icon;
    private tk2dSpriteAnimator icon_Small;

    private tk2dTextMesh textGoldprice;
    private Transform titleText;

    /// <summary>
    /// selectedBooster is the single booster whose units are granted, while packBooster is the X3
    /// entry whose Cost is shown and charged.
    /// </summary>
    private Booster selectedBooster;
    private Booster packBooster;

    /// <summary>
    /// Only addBoosterAndDeductGold sets this, and DespawnPopup reads it to choose between the
    /// plain close report and the delayed activation.
    /// </summary>
    private bool isPurchase;

    private Action<bool> tempCallback;

    void Start()
    {
        setupUI();
        
        SceneStateManager.SetCurrentSceneState(SceneStateManager.SceneStateType.BuyBoosterPackPopup);
    }

    /// <summary>
    /// An empty param returns early and leaves boostertype at its current value. Any other value
    /// must be an exact BoosterTypeDef name, because Enum.Parse throws on unknown names.
    /// </summary>
    public override void Init(string param)
    {
        base.Init(param);

        if (param == string.Empty)
            return;
        else
            boostertype = (BoosterTypeDef)System.Enum.Parse(typeof(BoosterTypeDef), param);

    }   

    private void setupUI()
    {
        node = this.transform.Find("TransformNode");

        buttonClose = node.Find("ButtonClose").gameObject.GetComponent<Button>();
        buttonPurchase = node.Find("ButtonPay").gameObject.GetComponent<Button>();
        icon = node.Find("Objective").gameObject.GetComponent<tk2dSpriteAnimator>();
        icon_Small = node.Find("Objective2").gameObject.GetComponent<tk2dSpriteAnimator>();

        // setupUI runs from Start and reads boostertype, so it relies on Init having set the type
        // beforehand.
        selectedBooster = BoosterManager.inst.GetBooster(boostertype);
       
        // The clip name defaults to "SwitchTwoFruits", so every type other than RemoveOneFruit,
        // including SwitchTwoFruitsX3, plays that clip on both icons.
        string _boosterName = "SwitchTwoFruits";

        switch (boostertype)
        {
            case BoosterTypeDef.RemoveOneFruit:
                _boosterName = "RemoveOneFruit";
                break;
            case BoosterTypeDef.SwitchTwoFruits:
                _boosterName = "SwitchTwoFruits";
                break;
            case BoosterTypeDef.SwitchTwoFruitsX3:
                break;
            default:
                break;
        }

        icon.Play(_boosterName);
        icon_Small.Play(_boosterName);

        toShow = true;

        btnList.Add(buttonClose);
        btnList.Add(buttonPurchase);

        titleText = node.Find("Title").gameObject.transform;
       
        textGoldprice = node.Find("ButtonPay/Anim/Price").gameObject.GetComponent<tk2dTextMesh>();

        Localization.setLocalizeText(node, "Title", Localization.res.BoosterPack_Title.ToUpperInvariant());

        // This must run before the price text is set, because that line reads packBooster.Cost.
        initPackBooster();

        textGoldprice.text = packBooster.Cost.ToString();

        // Text1 is localized only for the two single booster types, so any other type keeps the
        // text stored in the prefab.
        if (selectedBooster.BoosterType == BoosterTypeDef.SwitchTwoFruits)
        {
            Localization.setLocalizeText(node, "Text1", Localization.res.SwitchTwoFruitsText.ToUpperInvariant());
        }
        else if (selectedBooster.BoosterType == BoosterTypeDef.RemoveOneFruit)
        {
            Localization.setLocalizeText(node, "Text1", Localization.res.RemoveOneFruitText.ToUpperInvariant());
        }

    }

    /// <summary>
    /// Maps a single booster type to its X3 pack entry; for example, RemoveOneFruit gives
    /// RemoveOneFruitX3. For any other type, packBooster is left as it was.
    /// </summary>
    private void initPackBooster()
    {
        switch (boostertype)
        {
            case BoosterTypeDef.RemoveOneFruit:
                packBooster = BoosterManager.inst.GetBooster(BoosterTypeDef.RemoveOneFruitX3);
                break;
            case BoosterTypeDef.SwitchTwoFruits:
                packBooster = BoosterManager.inst.GetBooster(BoosterTypeDef.SwitchTwoFruitsX3);
                break;
            case BoosterTypeDef.SwitchTwoFruitsX3:
                break;
            default:
                break;

        }

    }

    /// <summary>
    /// Returns true when a button consumed the input. Once toDestroy is set, all input is ignored.
    /// The close button is tested before the purchase button.
    /// </summary>
    public override bool ProcessInput(bool pressed, bool hold, bool released, Ray ray)
    {
        if (toDestroy)
            return false;

        if (buttonClose != null)
        {
            if (buttonClose.ProcessInput(pressed, hold, released, ray))
            {
                PopupManager.inst.DespawnPopup(this);
                SceneStateManager.SwitchToPreviousScene();
                return true;
            }
        }

        if (buttonPurchase != null)
        {
            if (buttonPurchase.ProcessInput(pressed, hold, released, ray))
            {
                processPurchase();
                return true;
            }
        }

        return false;
    }

    private void processPurchase()
    {
        // With enough gold, the purchase completes at once. Otherwise the store popup opens with
        // the "InGameBooster" tag, and GetGoldCallback picks the purchase up again when the store
        // reports back with that tag.
        if (UserInfoManager.UserInfo.gold >= packBooster.Cost)
        {
            addBoosterAndDeductGold();
        }
        else
        {
            PopupManager.inst.SpawnSpecialPopup(POPUP_TYPE.StorePopup, "InGameBooster", GetGoldCallback);
        }

    }

    protected override void CheckSceneStateMessage()
    {
        // BUY_BOOSTERPACK_POPUP is the destination this popup reads messages from. A CLICK closes
        // it the same way the close button does, and the queue is cleared afterwards.
        List<MessageData> messageDataList = SceneStateManager.GetMessageDataListForThisDestination(MessageDefinition.BUY_BOOSTERPACK_POPUP);
        if (messageDataList != null && messageDataList.Count > 0)
        {
            foreach (MessageData messageData in messageDataList)
            {
                if (messageData.EventType == SceneStateManager.CLICK)
                {
                    PopupManager.inst.DespawnPopup(this);
                    SceneStateManager.SwitchToPreviousScene();
                }
            }
            SceneStateManager.ClearMessageDataFromDestination(MessageDefinition.BUY_BOOSTERPACK_POPUP);
        }
    }

    /// <summary>
    /// The base despawn runs first. With no callback, nothing is reported. Without a purchase the
    /// callback gets "Close", and after a purchase the delayed activation coroutine takes over.
    /// </summary>
    public override void DespawnPopup()
    {
        base.DespawnPopup();

        if (callback == null)
            return;

        if (isPurchase == false)
            callback("Close");
        else
        {
            StartCoroutine(startActiveBooster());
        }
    }

    /// <summary>
    /// Waits 0.1 seconds, activates the booster on the board, and only then sends
    /// "CloseAndActivate", so the receiver sees the booster already active.
    /// </summary>
    private IEnumerator startActiveBooster()
    {
        yield return new WaitForSeconds(0.1f);

        activeBooster();

        callback("CloseAndActivate");

    }

    /// <summary>
    /// Any tag other than "InGameBooster" is ignored. Because addBoosterAndDeductGold checks the
    /// gold again, returning from the store still short of gold does nothing.
    /// </summary>
    public void GetGoldCallback(string param)
    {
        if (param == "InGameBooster")
        {
            addBoosterAndDeductGold();
        }
    }

    /// <summary>
    /// Example: a pack costing 30 gold with 50 in the wallet spends 30 gold and adds three units of
    /// the single booster as a gift. It uses one gift of the pack type, saves, sends analytics,
    /// marks the purchase and despawns the popup. If the guard fails, nothing changes.
    /// </summary>
    private void addBoosterAndDeductGold()
    {
        bool isTrue = false;

        if (selectedBooster != null && UserInfoManager.UserInfo.gold >= packBooster.Cost)
        {
            List<string> _list = new List<string>();

            MainLoader.Instance.Wallet.SpendGold(packBooster.Cost, packBooster.BoosterType.ToString(), Wallet.GoldChangeReason.DefaultSpend);

            for (int i = 0; i < TOTAL_ITEM_INPACK; i++)
            {
                _list.Add(BoosterManager.inst.SmallCapsFirstLetter(selectedBooster.BoosterType.ToString()));
            }

            ServerUserManager.inst.giftManager.AddGift(BoosterData.BoosterDict[selectedBooster.BoosterType], numOfGiftParam: TOTAL_ITEM_INPACK);

            v2.ItemTransactionReporter.GetInstance().ReportItemTransaction(v2.ItemTransactionReporter.ItemType.InGameBooster, BoosterData.BoosterDict[packBooster.BoosterType], packBooster.Cost);

            ServerUserManager.inst.giftManager.UseGift(BoosterData.BoosterDict[packBooster.BoosterType]);

            // Save runs after the gold and gift changes so that it captures both of them.
            UserInfoManager.Save();

            BoosterManager.inst.GetBoosterAnalyticEvent(packBooster.BoosterType, JCCustomEvents.BoosterFromScreenType.INGAME, Main.inst.currentLevelData);
            
            isTrue = true;
             
            // isPurchase has to be set before the despawn call, because DespawnPopup reads it to
            // pick the activation path.
            isPurchase = true;

            PopupManager.inst.DespawnPopup(this);
        }

    }

    /// <summary>
    /// Activates the single booster type chosen in Init, not the X3 pack type.
    /// </summary>
    private void activeBooster()
    {
        GameSceeneManager.boardManager.ActiveInGameBooster(boostertype, true);
    }
}
