namespace v1
{
	/// <summary>
	/// What a reward is given for.
	/// </summary>
	public enum ActionType
	{
		FIRST_FINISH_LEVEL,
		SALE_PACK,
		BOOSTER_GOLD_OFFER,
		IAP_BOOSTER_OFFER,
		WEEKEND_CHALLENGE,
		DAILY_REWARD
	}
}
