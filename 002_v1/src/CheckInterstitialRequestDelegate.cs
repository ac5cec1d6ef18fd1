/// <summary>
/// Answers a request for an interstitial: whether one is ready to show.
/// </summary>
public delegate void CheckInterstitialRequestDelegate(bool hasInterstitial);
