using v1;

/// <summary>
/// Holds the Facebook app-event logger.
/// </summary>
public static class FacebookEventLoggerManager
{
	public static IFacebookEventLogger logger = new FacebookEventLogger();
}
