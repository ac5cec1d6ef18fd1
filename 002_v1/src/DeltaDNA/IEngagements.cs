namespace DeltaDNA
{
	/// <summary>
	/// Provides callback from `Do Engagement` so that the returned data can
	/// be handled by the game.
	/// </summary>
    public delegate void EngageResponse(string response, int statusCode, string error);
}
