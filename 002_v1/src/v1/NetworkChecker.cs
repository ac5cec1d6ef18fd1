using System;
using UnityEngine;

namespace v1
{
	/// <summary>
	/// Whether the device has a network, and whether the game's server answers.
	/// </summary>
	public class NetworkChecker
	{
		private static NetworkChecker instance;

		public static NetworkChecker inst
		{
			get
			{
				if (instance == null)
				{
					instance = new NetworkChecker();
				}
				return instance;
			}
		}

		public bool IsInternetReachable()
		{
			return Application.internetReachability != NetworkReachability.NotReachable;
		}

		/// <summary>
		/// Asks the server for its status; success or fail gets the answer's body.
		/// </summary>
		public void CheckConnection(Action<string> success, Action<string> fail)
		{
			ServerUserManager.inst.CheckServerStatus((ok, result) =>
			{
				if (ok)
				{
					if (success != null) success(result.Body);
				}
				else
				{
					if (fail != null) fail(result.Body);
				}
			});
		}
	}
}
