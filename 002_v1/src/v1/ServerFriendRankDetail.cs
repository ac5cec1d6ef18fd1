namespace v1
{
	/// <summary>
	/// A row of the friend high-score panel: a friend, or the player when me is set, with the
	/// score and the rank shown.
	/// </summary>
	public class ServerFriendRankDetail
	{
		public string facebookID;
		public int score;
		public bool me;
		public int rank;
	}
}
