/*
 * Ads are queried through the Check methods, HasVideoAd and OnHasVideoAdsEvent, and shown through
 * PlayRewardVideo and ShowInterstitial, whose zone and delegates are optional.
 */
namespace v1
{
	/// <summary>
	/// A rewarded-video and interstitial network (FyberAdsManager).
	/// </summary>
	public interface IVideoAdsManager
	{
		event CheckVideoCompleteDelegate OnHasVideoAdsEvent;

		bool HasVideoAd { get; }

		void CheckVideoReward(CheckVideoCompleteDelegate callback);

		void PlayRewardVideo(string zone = null, RewardVideoCompleteDelegate completeDelegate = null);

		void CheckInterstitial(CheckInterstitialRequestDelegate completeDelegate = null);

		void ShowInterstitial(InterstitialAdsClosedDelegate closeDelegate = null);

		void AddToIapAmount(float value);
	}
}
