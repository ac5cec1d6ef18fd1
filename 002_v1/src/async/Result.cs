/*
 * Outcome codes for an async operation: success, exception or invalid.
 */
namespace @async
{
	public enum Result
	{
		Ok,
		Exception,
		Invalid
	}
}
