using System.Collections.Generic;

/// <summary>
/// A reply of the campaign service at a decision point (null for an error reply); the subclasses
/// apply their payload as they are built.
/// </summary>
public class CampaignResponse
{
	private readonly Dictionary<string, object> response;

	public CampaignResponse(Dictionary<string, object> dictionary)
	{
		response = dictionary;
	}

	/// <summary>
	/// The reply as it came (null for an error reply).
	/// </summary>
	public Dictionary<string, object> Response
	{
		get { return response; }
	}
}
