using System.Collections.Generic;

/// <summary>
/// The rewards the collecting contest gave for the level just played, shown once on the map after
/// it.
/// </summary>
public class DailyChallengePopup : GenericMessagePopup_GetItems
{
	protected override void Start()
	{
		base.Start();
		List<v1.Reward> rewards = CollectingContestManager.GetInstance().GetCurrentReward();
		SetupReward(rewards);
		rewards.Clear();
	}
}
