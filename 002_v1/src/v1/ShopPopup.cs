/*
 * A shop popup that sells two permanent boosters, extra heart slots and freeze time, for in-game
 * gold. Start first works out whether a promotion applies, asking the server for the time if
 * needed, and only then runs NormalStart. NormalStart looks up the buttons and nodes, sets prices
 * and labels and shows the popup. Each buy or info button opens a confirmation popup that calls
 * BuyCharm back. BuyCharm spends the gold, marks the booster as owned in the user info, updates
 * the panel, saves, and fires the caller's callback.
 */
using UnityEngine;
using v2;

namespace v1 {
	/// <summary>
	/// Buttons and nodes stay null until NormalStart runs, which can be after a server round trip,
	/// so ProcessInput checks each button for null before using it.
	/// </summary>
	public class ShopPopup : BaseMediumPopup {
		private Button buttonClose;
		private Button buttonBuyHeart, buttonInfoHeart;
		private Button buttonBuyTime, buttonInfoTime;
		private Button buttonBuyPaint, buttonInfoPaint;
		private Button buttonBuyGold;
				
		private tk2dTextMesh titleText;
		private tk2dTextMesh objectiveText;
		private tk2dTextMesh timeText;
		private tk2dTextMesh goldText;

		/// <summary>
		/// Set from the user's stored lastPlayTime, read as a Windows file time.
		/// </summary>
		private System.DateTime lastPlayTime;
		
		//new charms
		private Booster heartBooster;
		private Booster freezeBooster;
		private Booster paintBooster;
		
		private Transform earnNode1;
		private Transform earnNode2;
		private Transform earnNode3;
		private Transform buttonNode1;
		private Transform buttonNode2;
		private Transform buttonNode3;

		/// <summary>
		/// Stays null when no promotion applies. The heart price and the discount node depend on it
		/// being an event named "XMas".
		/// </summary>
		private Core.PromotionEvent currentPromotion;
		
		/// <summary>
		/// The heart price shown on the button, checked against the balance and charged in
		/// BuyCharm, so the displayed and charged amounts come from one value.
		/// </summary>
		private int currentHeartCost;
				
		/// <summary>
		/// Three paths lead to NormalStart. If no promotion time applies, it runs at once. If the
		/// promotion time applies and a server time is cached, the promotion is looked up first. If
		/// no time is cached, the server is asked and SuccessCheckTime finishes the job. The two
		/// analytics events below fire in every case, even before the popup is built on the server
		/// path.
		/// </summary>
		private void Start () {
			bool isTimeMeetPromotion = GoogleTime.inst.IsLocalTimeMeetPromotion();		
			if(isTimeMeetPromotion) {
				if(GoogleTime.LocalGoogleTime != null) {	
					if(GoogleTime.LocalGoogleTime.HasValue) {
						currentPromotion = Core.PromotionData.inst.GetPromotionEventByTime(GoogleTime.LocalGoogleTime.Value);
					}
					NormalStart();
				} else {
					GoogleTime.inst.CheckServerTime(SuccessCheckTime);
				}
			} else { 
				NormalStart();
			}
			
			JuiceCubesAnalytic.GetInstance().ViewShop(JuiceCubesAnalytic.FromScreen.MapScreen.ToString(), true);
			JCGenericEvents.Inst().CustEvents.CommonEvent("permanentShopOpen", false, "permanentShopOpen", null);
		}
		
		/// <summary>
		/// Callback for CheckServerTime. The bool it gets is not read. The promotion comes only
		/// from LocalGoogleTime, and only when that has a value.
		/// </summary>
		private void SuccessCheckTime(bool promotion) {
			if(GoogleTime.LocalGoogleTime.HasValue) {
				currentPromotion = Core.PromotionData.inst.GetPromotionEventByTime(GoogleTime.LocalGoogleTime.Value);
			}
			NormalStart();
		}
		
		/// <summary>
		/// Reads the balance from the user info each time. It is also passed as the store popup's
		/// callback so the label refreshes after gold is bought.
		/// </summary>
		public void UpdateGold(string param = "") {
			goldText.text = UserInfoManager.UserInfo.gold.ToString();		
		}
		
		/// <summary>
		/// The order matters. Buttons, nodes and boosters must be found before the prices are set
		/// and DisplayUpdate runs, because DisplayUpdate disables buttons and toggles the anim and
		/// earn nodes found here.
		/// </summary>
		private void NormalStart() {
			node = transform.Find("TransformNode");
			
			buttonClose = node.Find("ButtonClose").gameObject.GetComponent<Button>();
			buttonBuyHeart = node.Find("Panel1/ButtonBuy").GetComponent<Button>();
			buttonInfoHeart = node.Find("Panel1/ButtonInformation").GetComponent<Button>();
			buttonBuyTime = node.Find("Panel2/ButtonBuy").GetComponent<Button>();
			buttonInfoTime = node.Find("Panel2/ButtonInformation").GetComponent<Button>();
			buttonBuyGold = node.Find("PanelGold/Button").GetComponent<Button>();
			goldText = node.Find("PanelGold/Text").GetComponent<tk2dTextMesh>();	
			earnNode1 = node.Find("Panel1/EarnNode");
			earnNode2 = node.Find("Panel2/EarnNode");
			
			Localization.setLocalizeText(earnNode1, "Text", Localization.res.OwnCharmMessage.ToUpper());
			Localization.setLocalizeText(earnNode2, "Text", Localization.res.OwnCharmMessage.ToUpper());
			Localization.setLocalizeText(node.Find("PanelGold"), "YourBalance", Localization.res.YourBalance.ToUpper());
			
			//for anim node
			buttonNode1 = node.Find("Panel1/ButtonBuy/Anim");
			buttonNode2 = node.Find("Panel2/ButtonBuy/Anim");
			
			UpdateGold(UserInfoManager.UserInfo.gold.ToString());
			
			// The "owned" text starts hidden and is shown only for boosters already bought, by
			// DisplayUpdate or BuyCharm.
			HideChildren(earnNode1);
			HideChildren(earnNode2);
			
			heartBooster = BoosterManager.inst.GetBooster(BoosterTypeDef.MoreHeartSlots);
			freezeBooster = BoosterManager.inst.GetBooster(BoosterTypeDef.FreezeTime);
			
			// Chooses the heart price. The same three-part promotion check appears again wherever
			// the discount node is hidden.
			if(currentPromotion != null && currentPromotion.EventName == "XMas" && GoogleTime.IsCountryPass) {
				currentHeartCost = (int)(System.Math.Floor((float)(heartBooster.Cost / 1f)));	
			} else {
				currentHeartCost = heartBooster.Cost;
			}
			buttonBuyHeart.SetText(currentHeartCost.ToString());				
			buttonBuyTime.SetText(freezeBooster.Cost.ToString());				
			
			Localization.setLocalizeText(node.Find("PanelTitle").transform, "Title", Localization.res.ShopTitle.ToUpper());
			Localization.setLocalizeText(node.Find("Panel1").transform, "Text", Localization.res.ShopLife.ToUpper());
			Localization.setLocalizeText(node.Find("Panel2"), "Text", Localization.res.ShopFreezeTime.ToUpper());
			DisplayUpdate();
			
			// Registers the buttons with the base popup. The gold button is not added here but is
			// still handled in ProcessInput.
			btnList.Add(buttonClose);
			btnList.Add(buttonBuyHeart);
			btnList.Add(buttonInfoHeart);
			btnList.Add(buttonBuyTime);
			btnList.Add(buttonInfoTime);
			
			lastPlayTime = System.DateTime.FromFileTime(UserInfoManager.UserInfo.lastPlayTime);
			
			node.gameObject.SetActive(true);
			node.GetComponent<Animation>().Play();
			// Set only after the panel is active and its animation has started.
			toShow = true;
			
			// Marks the shop as the current scene, which is the destination CheckSceneStateMessage
			// reads messages for.
			SceneStateManager.SetCurrentSceneState(SceneStateManager.SceneStateType.BeachShopScene);
		}
		
		/// <summary>
		/// charm is matched against the booster type names. A purchase happens only if the balance
		/// covers the price: the user info flag is set, gold is spent, the buy button is disabled,
		/// its anim is hidden and the owned text is shown. If the balance is too low, or the name
		/// matches neither booster, nothing is bought, but the save, balance refresh and callback
		/// still run.
		/// </summary>
		public void BuyCharm(string charm) {
			if(charm.Equals(heartBooster.BoosterType.ToString())) {
				if(UserInfoManager.UserInfo.gold >= currentHeartCost) {
					//new charm
					JuiceCubesAnalytic.GetInstance().BoosterItemInGamePurchase(UserInfoManager.UserInfo.GetLastUnlockedLevel(false, false), heartBooster.BoosterType.ToString(), false);
							
					UserInfoManager.UserInfo.SetMoreTicket(true);
					MainLoader.Instance.Wallet.SpendGold(currentHeartCost, heartBooster.BoosterType.ToString(), Wallet.GoldChangeReason.DefaultSpend);
					v2.ItemTransactionReporter.GetInstance().ReportItemTransaction(v2.ItemTransactionReporter.ItemType.PermanentBooster, "moreHeart", heartBooster.Cost);

					// Mirrors what DisplayUpdate does for an owned heart booster, so the panel
					// looks the same without reopening the shop.
					buttonBuyHeart.disabled = true;
					HideChildren(buttonNode1);
					if(currentPromotion != null && currentPromotion.EventName == "XMas" && GoogleTime.IsCountryPass) {
						HideChildren(node.Find("discount"));
					}
					ShowChildren(earnNode1);
					
					PopupManager.inst.SpawnPopup(POPUP_TYPE.CongratsBuyCharmPopup, heartBooster.BoosterType.ToString());
					
					if(ServerUserManager.inst.IsLoggedIn && ServerUserManager.inst.SocialHelper.IsLoggedIn) {
						ServerUserManager.inst.SocialHelper.FacebookPostUnlockBooster(ServerUserManager.inst.fbUser.Name, BoosterTypeDef.MoreHeartSlots);	
					}
					JCGenericEvents.Inst().CustEvents.PermaBoosterEvent(JCCustomEvents.PermaBoosterType.HeartFlurry, JCCustomEvents.BuyableItemEventType.Get, currentHeartCost);
				}
			} else if(charm.Equals(freezeBooster.BoosterType.ToString())) {
				if(UserInfoManager.UserInfo.gold >= freezeBooster.Cost) {
					//new charm
					JuiceCubesAnalytic.GetInstance().BoosterItemInGamePurchase(UserInfoManager.UserInfo.GetLastUnlockedLevel(false, false), freezeBooster.BoosterType.ToString(), false);
							
					UserInfoManager.UserInfo.freezeTime = true;
					MainLoader.Instance.Wallet.SpendGold(freezeBooster.Cost, freezeBooster.BoosterType.ToString(), Wallet.GoldChangeReason.DefaultSpend);
					v2.ItemTransactionReporter.GetInstance().ReportItemTransaction(v2.ItemTransactionReporter.ItemType.PermanentBooster, "freezeTime", freezeBooster.Cost);
					
					buttonBuyTime.disabled = true;
					HideChildren(buttonNode2);
					ShowChildren(earnNode2);
					
					PopupManager.inst.SpawnPopup(POPUP_TYPE.CongratsBuyCharmPopup, freezeBooster.BoosterType.ToString());
					
					if(ServerUserManager.inst.IsLoggedIn && ServerUserManager.inst.SocialHelper.IsLoggedIn) {
						ServerUserManager.inst.SocialHelper.FacebookPostUnlockBooster(ServerUserManager.inst.fbUser.Name, BoosterTypeDef.FreezeTime);	
					}
					JCGenericEvents.Inst().CustEvents.PermaBoosterEvent(JCCustomEvents.PermaBoosterType.FreezeTime, JCCustomEvents.BuyableItemEventType.Get, freezeBooster.Cost);
				}
			} 
			// Runs after either branch, so it saves even when no purchase was made.
			UserInfoManager.Save();
			UpdateGold(UserInfoManager.UserInfo.gold.ToString());
			
			if(callback != null) callback(string.Empty);
		}
		
		/// <summary>
		/// Sets the initial state from the ownership flags in the user info. An owned booster gets
		/// a disabled buy button, a hidden anim node and a visible owned text.
		/// </summary>
		private void DisplayUpdate() {
			if(UserInfoManager.UserInfo.moreTicket) {
				buttonBuyHeart.disabled = true;
				HideChildren(buttonNode1);
				ShowChildren(earnNode1);

				// During the promotion an owned heart booster also hides the discount badge and
				// the price, and shows the earn node directly.
				if(currentPromotion != null && currentPromotion.EventName == "XMas" && GoogleTime.IsCountryPass) {
					HideChildren(node.Find("discount"));
					node.Find("Panel1").Find("price").gameObject.SetActive(false);	
					node.Find("Panel1").Find("EarnNode").gameObject.SetActive(true);	

				}
			}
			if(UserInfoManager.UserInfo.freezeTime) {
				buttonBuyTime.disabled = true;
				HideChildren(buttonNode2);
				ShowChildren(earnNode2);                                
			}
			if(UserInfoManager.UserInfo.paintOne) {
            }
		}

		/// <summary>
		/// Returns false once the popup is set to be destroyed. Buttons are tried in a fixed order,
		/// and the first that reports input handles it and returns true, so one event triggers at
		/// most one action.
		/// </summary>
		public override bool ProcessInput(bool pressed, bool hold, bool released, Ray ray) {
			if(toDestroy) return false;

			if (buttonClose != null && buttonClose.ProcessInput(pressed, hold, released, ray)) {
				PopupManager.inst.DespawnPopup(this);
				SceneStateManager.SwitchToPreviousScene();
				return true;
			}
			
			// A buy press only opens the confirmation popup with BuyCharm as its callback. Gold is
			// spent later, if at all, in BuyCharm.
			if (buttonBuyHeart != null && buttonBuyHeart.ProcessInput(pressed, hold, released, ray)) {
				JuiceCubesAnalytic.GetInstance().BoosterItemInGamePurchase(UserInfoManager.UserInfo.GetLastUnlockedLevel(false, false), heartBooster.BoosterType.ToString(), true);
				PopupManager.inst.SpawnPopup(POPUP_TYPE.ConfirmBuyCharmPopup, heartBooster.BoosterType.ToString(), BuyCharm);
				JCGenericEvents.Inst().CustEvents.PermaBoosterEvent(JCCustomEvents.PermaBoosterType.HeartFlurry, JCCustomEvents.BuyableItemEventType.Select, 0);
				return true;
			}
			
			// The info button does the same as the buy button: it logs the same events and opens
			// the same confirmation popup.
			if (buttonInfoHeart != null && buttonInfoHeart.ProcessInput(pressed, hold, released, ray)) {
				JuiceCubesAnalytic.GetInstance().BoosterItemInGamePurchase(UserInfoManager.UserInfo.GetLastUnlockedLevel(false, false), heartBooster.BoosterType.ToString(), true);
				PopupManager.inst.SpawnPopup(POPUP_TYPE.ConfirmBuyCharmPopup, heartBooster.BoosterType.ToString(), BuyCharm);
				JCGenericEvents.Inst().CustEvents.PermaBoosterEvent(JCCustomEvents.PermaBoosterType.HeartFlurry, JCCustomEvents.BuyableItemEventType.Select, 0);
				return true;
			}
						
			if (buttonBuyTime != null && buttonBuyTime.ProcessInput(pressed, hold, released, ray)) {
				JuiceCubesAnalytic.GetInstance().BoosterItemInGamePurchase(UserInfoManager.UserInfo.GetLastUnlockedLevel(false, false), freezeBooster.BoosterType.ToString(), true);
				PopupManager.inst.SpawnPopup(POPUP_TYPE.ConfirmBuyCharmPopup, freezeBooster.BoosterType.ToString(), BuyCharm);
				JCGenericEvents.Inst().CustEvents.PermaBoosterEvent(JCCustomEvents.PermaBoosterType.FreezeTime, JCCustomEvents.BuyableItemEventType.Select, 0);
				return true;
			}
			
			if (buttonInfoTime != null && buttonInfoTime.ProcessInput(pressed, hold, released, ray)) {
				JuiceCubesAnalytic.GetInstance().BoosterItemInGamePurchase(UserInfoManager.UserInfo.GetLastUnlockedLevel(false, false), freezeBooster.BoosterType.ToString(), true);
				PopupManager.inst.SpawnPopup(POPUP_TYPE.ConfirmBuyCharmPopup, freezeBooster.BoosterType.ToString(), BuyCharm);
				JCGenericEvents.Inst().CustEvents.PermaBoosterEvent(JCCustomEvents.PermaBoosterType.FreezeTime, JCCustomEvents.BuyableItemEventType.Select, 0);
				return true;
			}
			
			// Opens the store with UpdateGold as its callback so the balance label reflects gold
			// bought there.
			if (buttonBuyGold != null && buttonBuyGold.ProcessInput(pressed, hold, released, ray)) {
				PopupManager.inst.SpawnSpecialPopup(POPUP_TYPE.StorePopup, string.Empty, UpdateGold, false);
				return true;
			}			
			return false;
		}
		
		/// <summary>
		/// Changes only the direct children's active state, never the transform itself.
		/// Grandchildren keep their own flags. A transform with no children is left unchanged.
		/// </summary>
		private void HideChildren(Transform t) {	
			for (int i = 0; i < t.childCount; i++) {
				t.GetChild(i).gameObject.SetActive(false);
			}
		}
		
		private void ShowChildren(Transform t) {
			for (int i = 0; i < t.childCount; i++) {
				t.GetChild(i).gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// Reads queued messages addressed to the shop scene. A go-back message closes the popup
		/// and returns to the previous scene. The list is then cleared so each message is handled
		/// only once.
		/// </summary>
		protected override void CheckSceneStateMessage () {
			System.Collections.Generic.List<MessageData> sceneMessageList = SceneStateManager.GetMessageDataListForThisDestination(SceneStateManager.SceneStateType.BeachShopScene);
			if(sceneMessageList != null && sceneMessageList.Count > 0) {
				foreach(MessageData message in sceneMessageList) {
					if(message.EventType == (int) SceneStateManager.SceneEvent.Default_GoBackPreviousScene) {
						PopupManager.inst.DespawnPopup(this);
						SceneStateManager.SwitchToPreviousScene();
					}
				}
				SceneStateManager.ClearMessageDataFromDestination(SceneStateManager.SceneStateType.BeachShopScene);
			}
		}
	}
}
