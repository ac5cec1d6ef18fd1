/*
 * Keeps the mail as one JSON array under a single storage key: Messages builds a new list from it
 * on every read, and AddMessage reads that list, appends to it and writes the whole array back.
 */
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

/// <summary>
/// The player's mail (gifts and offers sent by campaigns), kept in PersistentStorage ("Mail").
/// </summary>
public static class MailMessageCenter
{
	private const string KEY = "Mail";

	public static List<MailData> Messages
	{
		get
		{
			string saved = PersistentStorage.GetString(KEY);
			// A missing or empty entry gives an empty list rather than null, so callers never need
			// a null check.
			MailData[] messages = string.IsNullOrEmpty(saved) ? null : JsonReader.Deserialize<MailData[]>(saved);
			return messages != null ? new List<MailData>(messages) : new List<MailData>();
		}
	}

	public static void AddMessage(MailData mail)
	{
		List<MailData> messages = Messages;
		messages.Add(mail);
		PersistentStorage.SetString(KEY, JsonWriter.Serialize(messages));
		Debug.Log("MailMessageCenter.AddMessage: " + mail.type + " " + mail.message + " " + mail.amount);
	}
}
