/// <summary>
/// Which Swrve app a platform's settings are for.
/// </summary>
public enum SwrveAppType
{
	Production,
	Development
}
