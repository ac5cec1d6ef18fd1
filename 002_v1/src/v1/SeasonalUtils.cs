/*
 * Maps a RewardType to what the reward screens show: a clip name, a localized title and a
 * description, with a clamped hours:minutes:seconds countdown. Types without their own text fall
 * back to the enum name.
 */
using System;

namespace v1
{
	/// <summary>
	/// How rewards are shown: the animation clip of a reward type (named after it), its title and
	/// description, and times as a count-down.
	/// </summary>
	public static class SeasonalUtils
	{
		public static string GetClipString(RewardType type)
		{
			// The clip name is the enum member's name, so renaming a member also changes which
			// clip is looked up.
			return type.ToString();
		}

		public static string GetTitle(RewardType type)
		{
			LocalizationResources res = Localization.res;
			switch (type)
			{
				case RewardType.GOLD: return res.GoldStore_Gold;
				case RewardType.removeOneFruit: return res.RemoveOneFruitTitle;
				case RewardType.switchTwoFruits: return res.SwitchTwoFruitsTitle;
				case RewardType.shuffleGameBoard: return res.ShuffleGameBoardTitle;
				case RewardType.destroyCastle: return res.DestroyCastleTitle;
				// MoreConstraintOne shares the texts of fiveMoreMove, here and in GetDescription.
				case RewardType.MoreConstraintOne: return res.FiveMoreMoveTitle;
				case RewardType.startWithColorBoom: return res.StartWithColorBoomTitle;
				case RewardType.startWithVHBoom: return res.StartWithVHBoomTitle;
				case RewardType.fiveMoreMove: return res.FiveMoreMoveTitle;
				case RewardType.freezeTime: return res.FreezeTimeTitle;
				case RewardType.lifeFlurry: return res.MoreHeartSlotsTitle;
				case RewardType.Heart: return res.HeartSuccess;
				// The "{0}" placeholder is removed and the spaces left around it are trimmed,
				// leaving the text without a duration.
				case RewardType.unlimitedHeart: return res.StarterPack_GetUnlimitedHearts.Replace("{0}", string.Empty).Trim();
				default: return type.ToString();
			}
		}

		public static string GetDescription(RewardType type)
		{
			LocalizationResources res = Localization.res;
			switch (type)
			{
				case RewardType.GOLD: return res.GetMoreGoldCoins;
				case RewardType.removeOneFruit: return res.RemoveOneFruitText;
				case RewardType.switchTwoFruits: return res.SwitchTwoFruitsText;
				case RewardType.shuffleGameBoard: return res.ShuffleGameBoardText;
				case RewardType.destroyCastle: return res.DestroyCastleText;
				case RewardType.MoreConstraintOne: return res.FiveMoreMoveText;
				case RewardType.startWithColorBoom: return res.StartWithColorBoomText;
				case RewardType.startWithVHBoom: return res.StartWithVHBoomText;
				case RewardType.fiveMoreMove: return res.FiveMoreMoveText;
				case RewardType.freezeTime: return res.FreezeTimeText;
				case RewardType.lifeFlurry: return res.MoreHeartSlotsText;
				// Heart uses the same text for its title and its description.
				case RewardType.Heart: return res.HeartSuccess;
				case RewardType.unlimitedHeart: return res.StarterPack_UnlmitedHeartInfo;
				default: return type.ToString();
			}
		}

		/// <summary>
		/// "HH:MM:SS" (hours past 24 kept), "00:00:00" once the time has passed.
		/// </summary>
		public static string ConvertTimeSpanToNumberFormat(TimeSpan time)
		{
			if (time < TimeSpan.Zero)
			{
				time = TimeSpan.Zero;
			}
			// Casting TotalHours keeps the days as hours: 1 day 2 hours 5 minutes 9 seconds gives
			// "26:05:09".
			return string.Format("{0:00}:{1:00}:{2:00}", (int)time.TotalHours, time.Minutes, time.Seconds);
		}
	}
}
