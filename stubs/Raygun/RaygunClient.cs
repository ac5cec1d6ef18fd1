// Stand-in for Raygun4Unity (Mindscape.Raygun4Unity.RaygunClient), written for this project: each report is written to the log and kept in Sent.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Mindscape.Raygun4Unity
{
	public class RaygunClient
	{
		// Every report sent, as "message" or "message [tag,tag]".
		public static readonly List<string> Sent = new List<string>();

		// The report's own log line reaches the log handlers again; a report made while one is being written is dropped.
		static bool s_Sending;

		readonly string apiKey;

		public RaygunClient(string apiKey)
		{
			this.apiKey = apiKey;
		}

		public void Send(string message, string stackTrace)
		{
			Send(message, stackTrace, null, null);
		}

		public void Send(string message, string stackTrace, IList<string> tags, IDictionary userCustomData)
		{
			if (s_Sending)
				return;
			s_Sending = true;
			try
			{
				string report = message + (tags != null && tags.Count > 0 ? " [" + string.Join(",", tags) + "]" : "");
				Sent.Add(report);
				Debug.Log("Raygun.Send (" + (string.IsNullOrEmpty(apiKey) ? "no key" : "key set") + ") " + report);
			}
			finally
			{
				s_Sending = false;
			}
		}
	}
}
