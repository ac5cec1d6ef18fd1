namespace v1
{
	/// <summary>
	/// "Bonus" over the board once the objective is met with moves, time or bombs left, while the
	/// board sets them off; it goes by itself after showDuration.
	/// </summary>
	public class BonusMessagePopup : TimedMessagePopup
	{
		public override void Start()
		{
			ShowText(Localization.res.GENERIC_Bonus_Score);
		}
	}
}
