using UnityEngine;

namespace v1
{
	/// <summary>
	/// Where purchases are validated.
	/// </summary>
	public static class ValidationService
	{
		/// <summary>
		/// Purchases of the editor and of development builds go to the store's sandbox.
		/// </summary>
		public static bool IsSandbox
		{
			get { return Application.isEditor || Debug.isDebugBuild; }
		}
	}
}
