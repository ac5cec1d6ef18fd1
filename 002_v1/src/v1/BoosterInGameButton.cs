using UnityEngine;

namespace v1
{
	/// <summary>
	/// One in-game booster button of the HUD ("BoosterPanel{n}/Button"): its icon, how many the
	/// player holds, a lock until the level after the booster's AvailableAfterLevel. A tap selects
	/// the booster, which the board then aims (BoardManager.ActiveInGameBooster); a tap on the
	/// selected one, or SwitchButton(true), puts it back. With none in stock, a tap on a booster
	/// sold in packs of three opens BuyBoosterPackPopup, the game paused, and selects the booster
	/// once a pack is bought.
	/// </summary>
	public class BoosterInGameButton : Button
	{
		public BoosterTypeDef BoosterType { get; private set; }

		public bool IsSelected { get; private set; }

		public bool IsLocked { get; private set; }

		public void Setup(BoosterTypeDef type)
		{
			Init();
			BoosterType = type;
			Booster booster = BoosterManager.inst.GetBooster(type);
			IsLocked = booster == null || Main.inst.currentLevelData.id <= booster.AvailableAfterLevel;
			transform.Find("Anim/Icon").GetComponent<tk2dAnimatedSprite>().Play(type.ToString());
			transform.Find("Anim/Lock").gameObject.SetActive(IsLocked);
			transform.Find("Anim/Selected").gameObject.SetActive(false);
			IsSelected = false;
			UpdateAmount();
		}

		/// <summary>
		/// True when a tap selects the booster; a tap on the selected one unselects it and gives
		/// false.
		/// </summary>
		public override bool ProcessInput(bool pressed, bool hold, bool released, Ray ray)
		{
			if (!base.ProcessInput(pressed, hold, released, ray) || IsLocked)
			{
				return false;
			}
			if (IsSelected)
			{
				SwitchButton(true);
				return false;
			}
			GUIManager.inst.UnSelectAllBooster();
			if (BoosterManager.inst.GiftCount(BoosterType) <= 0 && (BoosterType == BoosterTypeDef.RemoveOneFruit || BoosterType == BoosterTypeDef.SwitchTwoFruits))
			{
				GameSceeneManager.inst.Pause();
				PopupManager.inst.SpawnSpecialPopup(POPUP_TYPE.BuyBoosterPackPopup, BoosterType.ToString(), result =>
				{
					GameSceeneManager.inst.Resume();
					UpdateAmount();
					if (result == "CloseAndActivate")
					{
						SwitchButton(false);
					}
				});
				return false;
			}
			return true;
		}

		/// <summary>
		/// true: the normal (unselected) state; false: selected, the board aims the booster.
		/// </summary>
		public void SwitchButton(bool normal)
		{
			if (normal == !IsSelected)
			{
				return;
			}
			IsSelected = !normal;
			transform.Find("Anim/Selected").gameObject.SetActive(IsSelected);
			if (IsSelected)
			{
				BoosterManager.inst.SelectInGameBooster(BoosterType);
			}
			else
			{
				BoosterManager.inst.RemoveAllInGameBooster();
			}
			if (GameSceeneManager.boardManager != null)
			{
				GameSceeneManager.boardManager.ActiveInGameBooster(BoosterType, IsSelected);
			}
		}

		/// <summary>
		/// Shows how many of the booster the player holds, or its price in gold when none.
		/// </summary>
		public void UpdateAmount()
		{
			int count = BoosterManager.inst.GiftCount(BoosterType);
			Booster booster = BoosterManager.inst.GetBooster(BoosterType);
			Transform anim = transform.Find("Anim");
			anim.Find("Amount").gameObject.SetActive(!IsLocked && count > 0);
			anim.Find("Price").gameObject.SetActive(!IsLocked && count <= 0);
			Localization.setLocalizeText(anim, "Amount", count.ToString());
			Localization.setLocalizeText(anim, "Price", booster != null ? booster.Cost.ToString() : "");
		}
	}
}
