/*
 * Base for campaign responses whose payload sits under a "parameters" dictionary. This base
 * constructor extracts that dictionary before subclass constructors read it. The reward scan turns
 * known amount keys into reward lists for subclasses to use.
 */
using System;
using System.Collections.Generic;
using v1;

public class GameParametersResponse : CampaignResponse
{
	/// <summary>
	/// Null when the response is null or has no "parameters" key. The `as` cast also gives null,
	/// rather than throwing, when the value is not a string-to-object dictionary.
	/// </summary>
	protected Dictionary<string, object> parameters;

	public GameParametersResponse(Dictionary<string, object> dictionary) : base(dictionary)
	{
		if (dictionary != null && dictionary.ContainsKey("parameters"))
		{
			parameters = (dictionary["parameters"] as Dictionary<string, object>);
		}
	}

	public Dictionary<string, object> Parameters
	{
		get
		{
			return parameters;
		}
	}

	/// <summary>
	/// Checks eight fixed amount keys in a fixed order and adds one reward for each key present,
	/// all tagged with the given action type. Absent keys add nothing, so the list can be empty.
	/// For example, parameters holding only "swapAmount" = 3 and "goldAmount" = 100 yield a swap
	/// reward of 3 followed by a gold reward of 100.
	/// </summary>
	protected List<Reward> GetRewardList(ActionType actionType)
	{
		List<Reward> rewards = new List<Reward>();
		if (parameters.ContainsKey("shuffleAmount"))
		{
			rewards.Add(new Reward
			{
				RewardType = RewardType.shuffleGameBoard,
				ActionType = actionType,
				Value = Convert.ToInt32(parameters["shuffleAmount"])
			});
		}
		if (parameters.ContainsKey("slasherAmount"))
		{
			rewards.Add(new Reward
			{
				RewardType = RewardType.removeOneFruit,
				ActionType = actionType,
				Value = Convert.ToInt32(parameters["slasherAmount"])
			});
		}
		if (parameters.ContainsKey("swapAmount"))
		{
			rewards.Add(new Reward
			{
				RewardType = RewardType.switchTwoFruits,
				ActionType = actionType,
				Value = Convert.ToInt32(parameters["swapAmount"])
			});
		}
		if (parameters.ContainsKey("tntAmount"))
		{
			rewards.Add(new Reward
			{
				RewardType = RewardType.destroyCastle,
				ActionType = actionType,
				Value = Convert.ToInt32(parameters["tntAmount"])
			});
		}
		if (parameters.ContainsKey("preMoveAmount"))
		{
			rewards.Add(new Reward
			{
				RewardType = RewardType.fiveMoreMove,
				ActionType = actionType,
				Value = Convert.ToInt32(parameters["preMoveAmount"])
			});
		}
		if (parameters.ContainsKey("preVHAmount"))
		{
			rewards.Add(new Reward
			{
				RewardType = RewardType.startWithVHBoom,
				ActionType = actionType,
				Value = Convert.ToInt32(parameters["preVHAmount"])
			});
		}
		if (parameters.ContainsKey("preColorAmount"))
		{
			rewards.Add(new Reward
			{
				RewardType = RewardType.startWithColorBoom,
				ActionType = actionType,
				Value = Convert.ToInt32(parameters["preColorAmount"])
			});
		}
		if (parameters.ContainsKey("goldAmount"))
		{
			rewards.Add(new Reward
			{
				RewardType = RewardType.GOLD,
				ActionType = actionType,
				Value = Convert.ToInt32(parameters["goldAmount"])
			});
		}
		return rewards;
	}
}
