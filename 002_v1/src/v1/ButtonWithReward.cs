using UnityEngine;

namespace v1
{
	/// <summary>
	/// A button that shows what pressing it earns (the Facebook Connect buttons: connecting gives
	/// gold): "Anim/Icon" plays the reward's clip and "Anim/Amount" shows how much. The reward is
	/// set on the prefab; without an amount the icon and amount stay hidden.
	/// </summary>
	public class ButtonWithReward : Button
	{
		[SerializeField]
		private RewardType rewardType = RewardType.GOLD;

		[SerializeField]
		private int rewardAmount;

		public void SetupRewardIcon()
		{
			Transform anim = transform.Find("Anim");
			bool hasReward = rewardAmount > 0;
			anim.Find("Icon").gameObject.SetActive(hasReward);
			anim.Find("Amount").gameObject.SetActive(hasReward);
			if (hasReward)
			{
				anim.Find("Icon").GetComponent<tk2dSpriteAnimator>().Play(rewardType.ToString());
				Localization.setLocalizeText(anim, "Amount", rewardAmount.ToString());
			}
		}
	}
}
