using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Boot progress: each step of the start-up adds a line, kept in order and written to the log.
/// </summary>
public static class StatusText
{
	public static readonly List<string> lines = new List<string>();

	public static void AddStatusText(string text)
	{
		lock (lines)
		{
			lines.Add(text);
		}
		Debug.Log("[Status] " + text);
	}
}
