/*
 * Fills a "you got" reward summary: each reward, given as a list or as parallel arrays, plays its
 * animation clip and shows its amount in the slot with the same index. Then the position preset
 * picked by the reward count decides which slots are shown and where they sit.
 */
using UnityEngine;

public class GenericMessagePopup_GetItems : GenericMessagePopup
{
	[SerializeField]
	private Transform[] summarySlots;

	[SerializeField]
	private tk2dSpriteAnimator[] summaryRewards;

	[SerializeField]
	private tk2dTextMesh[] summaryTexts;

	[SerializeField]
	private v1.PresetPosition[] summaryPosPreset;

	protected override void Start()
	{
		base.Start();
		v1.Localization.setLocalizeText(node, "Title", v1.Localization.res.GENERIC_YouGot.ToUpper());
		SetCloseButtonText(v1.Localization.res.OK.ToUpper());
	}

	public void SetupReward(System.Collections.Generic.List<v1.Reward> rewardList)
	{
		int count = rewardList.Count;
		for (int i = 0; i < count; i++)
		{
			summaryRewards[i].Play(v1.SeasonalUtils.GetClipString(rewardList[i].RewardType));
			summaryTexts[i].text = rewardList[i].Value.ToString();
			// For a value of -1 the amount text is cleared and the slot's child named "x" is
			// hidden.
			if (rewardList[i].Value == -1)
			{
				summaryTexts[i].text = string.Empty;
				summaryTexts[i].transform.Find("x").gameObject.SetActive(value: false);
			}
		}
		// The preset index is the reward count, so two rewards use summaryPosPreset[2] and the
		// array needs one more entry than the largest count. Each preset's active and pos arrays
		// must cover every slot.
		v1.PresetPosition presetPosition = summaryPosPreset[count];
		for (int j = 0; j < summarySlots.Length; j++)
		{
			summarySlots[j].gameObject.SetActive(presetPosition.active[j]);
			summarySlots[j].localPosition = presetPosition.pos[j];
		}
	}

	public void SetupReward(string[] reward, int[] amount)
	{
		// Entries pair by index, so amount needs at least as many entries as reward; the clip
		// names are played as given.
		int count = reward.Length;
		for (int i = 0; i < count; i++)
		{
			summaryRewards[i].Play(reward[i]);
			summaryTexts[i].text = amount[i].ToString();
		}
		v1.PresetPosition presetPosition = summaryPosPreset[count];
		for (int j = 0; j < summarySlots.Length; j++)
		{
			summarySlots[j].gameObject.SetActive(presetPosition.active[j]);
			summarySlots[j].localPosition = presetPosition.pos[j];
		}
	}
}
