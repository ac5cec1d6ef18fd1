using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Collects problems worth reporting to the server (e.g. a save file that cannot be read): each
/// entry is kept with its type and time, and written to the log.
/// </summary>
public class ServerDebugLogManager
{
	public enum LogType
	{
		CANT_DESERIALIZE
	}

	public class LogEntry
	{
		public LogType type;
		public string message;
		public DateTime time;
	}

	private static readonly ServerDebugLogManager instance = new ServerDebugLogManager();

	public readonly List<LogEntry> logs = new List<LogEntry>();

	public static ServerDebugLogManager GetInstance()
	{
		return instance;
	}

	public void AddLogToServer(LogType type, string message)
	{
		LogEntry entry = new LogEntry();
		entry.type = type;
		entry.message = message;
		entry.time = DateTime.UtcNow;
		lock (logs)
		{
			logs.Add(entry);
		}
		Debug.LogWarning("[ServerDebugLog] " + type + ": " + message);
	}
}
