/// <summary>
/// Answers a check for a rewarded video: whether one is ready to show.
/// </summary>
public delegate void CheckVideoCompleteDelegate(bool hasVideo);
