namespace v1
{
	/// <summary>
	/// Interesting user activity to collect from deltadna
	/// </summary>
	public enum ActivityType {
		/// <summary>
		/// Members are lower camel case, and ToString returns exactly that text.
		/// </summary>
		finishLevel, 
		unlockLevel, 
		unlockChapter,
		unlockGate, 
		buyCharm, 
		addFriendMapPiece, 
		buyMapPiece
	}
}
