/*
 * Serializable record of one mail item: its type, message and amount.
 */
using System;

[System.Serializable]
public class MailData
{
	public MailType type;
	public string message;
	public int amount;
}
