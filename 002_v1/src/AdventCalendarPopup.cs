/*
 * Shows the advent calendar's claimed rewards and closes on either button. SetupReward finds node
 * itself when it is still unset, so it may run before Start. Start then localizes the title and
 * registers both buttons, and ProcessInput despawns the popup once either button reports a press.
 */
using System.Collections.Generic;
using UnityEngine;
using v1;

/// <summary>
/// The advent calendar's reward of the day, spawned with "ToClaim" once the reward is given
/// (AdventCalendarAutomaticPopup). SetupReward shows up to three rewards in "ItemGrp/Slot{n}".
/// Claim and Close close it.
/// </summary>
public class AdventCalendarPopup : BaseBigPopup
{
	private const int SLOT_COUNT = 3;

	private List<Reward> rewards = new List<Reward>();

	private Button buttonClaim;

	private Button buttonClose;

	public List<Reward> Rewards
	{
		get { return rewards; }
	}

	public void SetupReward(List<Reward> rewards)
	{
		this.rewards = rewards;
		if (node == null)
		{
			node = transform.Find("TransformNode");
		}
		for (int i = 0; i < SLOT_COUNT; i++)
		{
			Transform slot = node.Find("ItemGrp/Slot" + (i + 1));
			// Slots past the reward count are hidden: two rewards show Slot1 and Slot2 and hide
			// Slot3. Any rewards beyond SLOT_COUNT are not shown.
			slot.gameObject.SetActive(i < rewards.Count);
			if (i < rewards.Count)
			{
				slot.Find("Sprite").GetComponent<tk2dSpriteAnimator>().Play(SeasonalUtils.GetClipString(rewards[i].RewardType));
				slot.Find("Amount").GetComponent<tk2dTextMesh>().text = rewards[i].Value.ToString();
			}
		}
	}

	public override void Start()
	{
		base.Start();
		Localization.setLocalizeText(node, "Title", Localization.res.AdventCalendar_Title.ToUpper());
		buttonClaim = node.Find("ButtonClaim").GetComponent<Button>();
		buttonClose = node.Find("ButtonClose").GetComponent<Button>();
		buttonClaim.SetText(Localization.res.GENERIC_Claim.ToUpper());
		btnList.Add(buttonClose);
		btnList.Add(buttonClaim);
	}

	public override bool ProcessInput(bool pressed, bool hold, bool released, Ray ray)
	{
		// Once the popup is marked for destruction, its input is ignored.
		if (toDestroy)
			return false;

		// The || stops at the first button that reports a press, so Close is not asked in that
		// frame. Claim gives nothing here; both buttons only despawn the popup.
		if ((buttonClaim != null && buttonClaim.ProcessInput(pressed, hold, released, ray)) ||
			(buttonClose != null && buttonClose.ProcessInput(pressed, hold, released, ray)))
		{
			PopupManager.inst.DespawnPopup(this);
			return true;
		}
		return false;
	}
}
