namespace v1
{
	/// <summary>
	/// Log channels of DebugEx; a set of channels is a combination of these flags.
	/// </summary>
	[System.Flags]
	public enum Channel
	{
		NotificationManager = 1,
		Errors = 2
	}
}
