/// <summary>
/// The moments of play at which the campaign service is asked for a campaign.
/// </summary>
public enum DecisionPoint
{
	outOfHearts
}
