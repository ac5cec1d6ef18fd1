namespace v1
{
	/// <summary>
	/// One friend's best score on a level.
	/// </summary>
	public class ServerFriendScoreDetail
	{
		public string facebookID;
		public int score;
	}
}
