using System.Collections.Generic;

namespace v1
{
	/// <summary>
	/// The friends' best scores on one level, highest first as the server sends them.
	/// </summary>
	public class ServerFriendScore
	{
		public int levelID;
		public List<ServerFriendScoreDetail> friendScores = new List<ServerFriendScoreDetail>();
	}
}
