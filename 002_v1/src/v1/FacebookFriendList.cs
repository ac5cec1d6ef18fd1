using System.Collections.Generic;

namespace v1
{
	/// <summary>
	/// The player's Facebook friends who have the game.
	/// </summary>
	public class FacebookFriendList : List<FacebookFriend>
	{
		/// <summary>
		/// The friend with this Facebook id, or null.
		/// </summary>
		public FacebookFriend GetFriendById(string id)
		{
			return Find(f => f.Id == id);
		}
	}
}
