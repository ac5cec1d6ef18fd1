namespace ChartboostSDK
{
	/// <summary>
	/// Chartboost status bar behavior.
	/// </summary>
	public enum CBStatusBarBehavior : int
	{
		Ignore,
		RespectButtons,
		Respect
	};

	/// <summary>
	/// Chartboost click error.
	/// </summary>
	public enum CBClickError : int
	{
		UriInvalid,
		UriUnrecognized,
		AgeGateFailure,
		Internal
	};
	
	/// <summary>
	/// Chartboost level type.
	/// </summary>
	public enum CBLevelType
	{
		/// <summary>
		/// Numbering starts at 1, so OTHER_SEQUENTIAL is 4 and OTHER_NONSEQUENTIAL is 5.
		/// </summary>
		HIGHEST_LEVEL_REACHED = 1,
		CURRENT_AREA = 2,
		CHARACTER_LEVEL = 3,
		OTHER_SEQUENTIAL,
		OTHER_NONSEQUENTIAL
	};
}
