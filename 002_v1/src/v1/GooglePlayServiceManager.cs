using UnityEngine;

namespace v1
{
	/// <summary>
	/// The game's side of Google Play Games (no Google service is reached; each call is logged).
	/// The leaderboard keeps the best score sent; SaveGame saves the player's data locally.
	/// </summary>
	public static class GooglePlayServiceManager
	{
		public static int LeaderboardScore { get; private set; }

		public static void SaveLeaderboardScore(int score)
		{
			Debug.Log("GooglePlayServiceManager.SaveLeaderboardScore " + score);
			if (score > LeaderboardScore)
			{
				LeaderboardScore = score;
			}
		}

		/// <summary>
		/// showUI: whether the save shows the service's saving popup.
		/// </summary>
		public static void SaveGame(bool showUI)
		{
			Debug.Log("GooglePlayServiceManager.SaveGame " + showUI);
			UserInfoManager.Save();
		}
	}
}
