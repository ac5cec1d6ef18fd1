namespace v1
{
	/// <summary>
	/// Every booster and charm. The names are also animation clip names and, with a small first
	/// letter, gift keys (BoosterData.BoosterDict) and item names reported to the server.
	/// </summary>
	public enum BoosterTypeDef
	{
		// In game
		ShuffleGameBoard,
		RemoveOneFruit,
		SwitchTwoFruits,
		DestroyCastle,
		// Before the game
		FiveMoreMove,
		StartWithVHBoom,
		StartWithColorBoom,
		MoreConstraintOne,
		// Permanent charms
		FreezeTime,
		MoreHeartSlots,
		// Bought for gold at the end or in the middle of a level
		FiveMoreMoveInGame,
		TenMoreSecond,
		// Packs of three
		RemoveOneFruitX3,
		SwitchTwoFruitsX3
	}
}
