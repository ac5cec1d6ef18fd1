using System.Collections.Generic;
using Facebook.MiniJSON;

namespace v1
{
	/// <summary>
	/// Reads a failed server answer for the maintenance reply ({"error":"maintenance",
	/// "retryTime":...}) and, when it is one, opens the maintenance popup.
	/// </summary>
	public static class BackendPopupChecker
	{
		/// <summary>
		/// True when the message was a maintenance reply and the maintenance popup was opened.
		/// </summary>
		public static bool CheckForMaintenanceMode(string message)
		{
			Dictionary<string, object> reply = string.IsNullOrEmpty(message) ? null : Json.Deserialize(message) as Dictionary<string, object>;
			if (reply == null || !reply.ContainsKey("error") || (reply["error"] as string) != "maintenance")
			{
				return false;
			}
			object retryTime;
			reply.TryGetValue("retryTime", out retryTime);
			PopupManager.inst.OpenMaintenanceWindow(retryTime != null ? retryTime.ToString() : string.Empty);
			return true;
		}
	}
}
