/*
 * Represents a failed engagement request. It carries no response data, logs the decision point and
 * message as an error, and exposes the message.
 */
using UnityEngine;

public class ErrorCampaignResponse : CampaignResponse
{
	private string message;

	public ErrorCampaignResponse(string decisionPoint, string message) : base(null)
	{
		this.message = message;
		Debug.LogError("Error on RequestEngagement at " + decisionPoint + " : " + message);
	}

	public string Message
	{
		get
		{
			return message;
		}
	}
}
