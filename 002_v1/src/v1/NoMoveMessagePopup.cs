namespace v1
{
	/// <summary>
	/// "No more combinations possible!" while the paused board shuffles; it goes by itself after
	/// showDuration (the board resumes play when its shuffle ends).
	/// </summary>
	public class NoMoveMessagePopup : TimedMessagePopup
	{
		public override void Start()
		{
			ShowText(Localization.res.FailShuffle);
		}
	}
}
