using UnityEngine;

namespace v1
{
	/// <summary>
	/// A Facebook user known to the game: the player (ServerUserManager.fbUser) or one of the
	/// player's friends.
	/// </summary>
	public class FacebookFriend
	{
		public string Id;
		public string Name;
		public string FirstName;

		/// <summary>
		/// Puts this user's profile picture under the target, through the social helper's picture
		/// caches and download queue.
		/// </summary>
		public void LoadPicture(Transform target)
		{
			ServerUserManager.inst.SocialHelper.LoadProfilePicture(Id, target);
		}
	}
}
