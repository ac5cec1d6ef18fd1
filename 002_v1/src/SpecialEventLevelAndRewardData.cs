/// <summary>
/// One level slot of a special event: the level's id and, optionally, the reward pack (a
/// RewardPackData name) given for finishing it and how many of it.
/// </summary>
public class SpecialEventLevelAndRewardData
{
	public string LevelID { get; set; }
	public string RewardType { get; set; }
	public int Amount { get; set; }

	public SpecialEventLevelAndRewardData()
	{
		Amount = 1;
	}
}
