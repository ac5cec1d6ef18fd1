/// <summary>
/// Outcomes of posting to Instagram: success or one of four failure kinds.
/// </summary>
public enum InstagramPostResult
{
	RESULT_OK, NO_APPLICATION_INSTALLED, USER_CANCELLED, SYSTEM_VERSION_ERROR, INTERNAL_EXCEPTION
};
