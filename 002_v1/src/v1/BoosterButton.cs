using System;
using UnityEngine;

namespace v1
{
	/// <summary>
	/// A pre-game booster of the brief popup ("BoosterPanel{n}/Button"). A tap selects or unselects
	/// it; a selected booster is paid at Play with a gift the player holds, else with its gold price.
	/// "Anim/Icon" shows the booster, "Anim/Price" its price, "Anim/Amount" the gifts held,
	/// "Anim/Check" the selection, "Lock" a booster not yet unlocked, "Info" its info button.
	/// FreezeTime is the permanent charm: selected when owned, never toggled here.
	/// </summary>
	public class BoosterButton : Button
	{
		public bool Selected;

		private BoosterTypeDef boosterType;

		private Action<BoosterButton> onFinishBuyGold;

		private InfoButton infoButton;

		public InfoButton InfoButton
		{
			get
			{
				if (infoButton == null)
				{
					infoButton = transform.Find("Info").GetComponent<InfoButton>();
				}
				return infoButton;
			}
		}

		/// <summary>
		/// onFinishBuyGold is called when the gold store, opened for want of gold, closes.
		/// </summary>
		public void Setup(BoosterTypeDef type, Action<BoosterButton> onFinishBuyGold)
		{
			Init();
			boosterType = type;
			this.onFinishBuyGold = onFinishBuyGold;
			// A rebuild of the popup (ReStartPopup, a login) keeps the selection made so far.
			if (type == BoosterTypeDef.FreezeTime)
			{
				Selected = UserInfoManager.UserInfo.freezeTime;
			}
			transform.Find("Anim/Icon").GetComponent<tk2dSpriteAnimator>().Play(type.ToString());
			disabled = !IsUnlocked();
			DisplayUpdate();
		}

		public BoosterTypeDef getBoosterType()
		{
			return boosterType;
		}

		public int GetCost()
		{
			Booster booster = BoosterManager.inst.GetBooster(boosterType);
			return booster != null ? booster.Cost : 0;
		}

		/// <summary>
		/// The gold this booster takes at Play: its price when selected and no gift is held.
		/// </summary>
		public int GetCurrentCost()
		{
			if (!Selected || boosterType == BoosterTypeDef.FreezeTime || GetGiftCount() > 0)
			{
				return 0;
			}
			return GetCost();
		}

		/// <summary>
		/// Selects or unselects the booster. gold is what is left after the boosters already
		/// selected; short of it, openStore opens the gold store.
		/// </summary>
		public void SwitchButton(int gold, bool openStore)
		{
			if (boosterType == BoosterTypeDef.FreezeTime || !IsUnlocked())
			{
				return;
			}
			if (Selected)
			{
				Selected = false;
			}
			else if (GetGiftCount() > 0 || gold >= GetCost())
			{
				Selected = true;
				BoosterManager.inst.SelectBoosterAnalyticEvent(boosterType, JCCustomEvents.BoosterFromScreenType.STARTGAME, Main.inst.currentLevelData);
			}
			else if (openStore)
			{
				PopupManager.inst.SpawnSpecialPopup(POPUP_TYPE.StorePopup, boosterType.ToString(), OnStoreClosed);
			}
			DisplayUpdate();
		}

		public void DisplayUpdate()
		{
			int gifts = GetGiftCount();
			bool unlocked = IsUnlocked();
			bool charm = boosterType == BoosterTypeDef.FreezeTime;
			Transform anim = transform.Find("Anim");
			anim.Find("Check").gameObject.SetActive(Selected);
			anim.Find("Amount").gameObject.SetActive(unlocked && !charm && gifts > 0);
			anim.Find("Price").gameObject.SetActive(unlocked && !charm && gifts <= 0 && !Selected);
			transform.Find("Lock").gameObject.SetActive(!unlocked);
			if (gifts > 0)
			{
				Localization.setLocalizeText(anim, "Amount", gifts.ToString());
			}
			Localization.setLocalizeText(anim, "Price", GetCost().ToString());
		}

		/// <summary>
		/// Shows what the booster does; onClose is called when that popup closes.
		/// </summary>
		public void ShowInfo(int gold, Action<string> onClose)
		{
			GenericMessagePopup_ItemInformation popup = PopupManager.inst.SpawnPopup(POPUP_TYPE.GenericMessagePopup_ItemInformation) as GenericMessagePopup_ItemInformation;
			if (popup == null)
			{
				return;
			}
			RewardType rewardType;
			if (Enum.TryParse(boosterType.ToString(), true, out rewardType))
			{
				popup.SetupPopup(rewardType);
			}
			popup.SetupCloseButtonCallback(() =>
			{
				if (onClose != null)
				{
					onClose(string.Empty);
				}
				return true;
			});
		}

		private void OnStoreClosed(string result)
		{
			if (onFinishBuyGold != null)
			{
				onFinishBuyGold(this);
			}
		}

		private int GetGiftCount()
		{
			string giftKey;
			if (!BoosterData.BoosterDict.TryGetValue(boosterType, out giftKey))
			{
				return 0;
			}
			return ServerUserManager.inst.giftManager.GetGiftCount(giftKey);
		}

		private bool IsUnlocked()
		{
			Booster booster = BoosterManager.inst.GetBooster(boosterType);
			if (boosterType == BoosterTypeDef.FreezeTime)
			{
				return UserInfoManager.UserInfo.freezeTime;
			}
			return booster == null || booster.AvailableAfterLevel < UserInfoManager.UserInfo.GetLastUnlockedLevel(true, false);
		}
	}
}
