/*
 * Turns each known amount key in the campaign parameters into a gift mail message, using a fixed
 * map from parameter key to reward type.
 */
using System;
using System.Collections.Generic;
using v1;

public class SendGiftResponse : GameParametersResponse
{
	/// <summary>
	/// Holds the same eight keys as the shared reward scan, but they feed mail messages instead of
	/// rewards.
	/// </summary>
	private Dictionary<string, RewardType> keyToRewardType;

	public SendGiftResponse(Dictionary<string, object> dictionary) : base(dictionary)
	{
		// The map must be stored in the field before the loop, because AddGiftMessage reads the
		// field to name the reward type.
		Dictionary<string, RewardType> rewardTypes = new Dictionary<string, RewardType>();
		rewardTypes.Add("shuffleAmount", RewardType.shuffleGameBoard);
		rewardTypes.Add("slasherAmount", RewardType.removeOneFruit);
		rewardTypes.Add("swapAmount", RewardType.switchTwoFruits);
		rewardTypes.Add("tntAmount", RewardType.destroyCastle);
		rewardTypes.Add("preMoveAmount", RewardType.fiveMoreMove);
		rewardTypes.Add("preVHAmount", RewardType.startWithVHBoom);
		rewardTypes.Add("preColorAmount", RewardType.startWithColorBoom);
		rewardTypes.Add("goldAmount", RewardType.GOLD);
		keyToRewardType = rewardTypes;
		foreach (KeyValuePair<string, RewardType> keyValuePair in keyToRewardType)
		{
			AddGiftMessage(keyValuePair.Key);
		}
	}

	/// <summary>
	/// Adds nothing for an absent key. Otherwise the message text is the reward type's enum name
	/// and the amount is the parameter converted to an integer, so "tntAmount" = 2 gives a gift
	/// message "destroyCastle" with amount 2.
	/// </summary>
	private void AddGiftMessage(string key)
	{
		if (Parameters.ContainsKey(key))
		{
			MailData mailData = new MailData
			{
				type = MailType.Gift,
				message = keyToRewardType[key].ToString(),
				amount = Convert.ToInt32(Parameters[key])
			};
			MailMessageCenter.AddMessage(mailData);
		}
	}
}
