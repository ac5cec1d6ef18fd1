/*
 * Contract for an ad mediator covering rewarded video, interstitials, an IAP amount setter and an
 * offer wall; asynchronous operations report back through a delegate or an event.
 */
# region Delegates
public delegate void RewardVideoCompleteDelegate(bool rewardEarned, AdsRewardData rewardData = null);
# endregion

public interface IAdsMediator
{
	/// <summary>
	/// The completion delegate's rewardData defaults to null, so callers may pass only
	/// rewardEarned.
	/// </summary>
	void PlayRewardVideo(string zone, RewardVideoCompleteDelegate completeDelegate);
    void CheckVideoReward(CheckVideoCompleteDelegate completeDelegate);

    bool HasVideoAd { get; }

	bool IsVideoAdTriggerAvailable (string triggerPoint);

	void CheckInterstitial (CheckInterstitialRequestDelegate completeDelegate);
	void ShowInterstitial ( InterstitialAdsClosedDelegate completeDelegate);

	void SetIapAmount (float amount);

	// offer wall

	bool 		HasOfferWall { get; }
	void 		RequestOfferWall ( RequestOfferWallComplete completeDelegate ); 
	void 		ShowOfferWall ();	
	event 		OfferWallRewardComplete 	OnOfferWallRewardReceived;
}
