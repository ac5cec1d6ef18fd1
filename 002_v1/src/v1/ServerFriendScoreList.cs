using System.Collections.Generic;

namespace v1
{
	/// <summary>
	/// The friends' best scores the server knows, one entry per level.
	/// </summary>
	public class ServerFriendScoreList
	{
		public List<ServerFriendScore> friendScoreList = new List<ServerFriendScore>();
	}
}
