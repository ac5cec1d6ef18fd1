/*
 * Adapts the Chartboost SDK to the game's ads mediator interface, and only rewarded video does
 * anything here. Start subscribes to SDK events, turns on ad auto caching and builds the table of
 * allowed locations. PlayRewardVideo then shows a video for a listed location and stores the
 * caller's delegate. The SDK answers through didCompleteRewardedVideo, which reports success with
 * reward data, or through didCloseRewardedVideo, whose short delayed check reports failure if no
 * completion has cleared the delegate first. Event subscriptions are dropped on pause or destroy
 * and restored on resume.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using ChartboostSDK;

public class ChartBoostMediator : MonoBehaviour, IAdsMediator {
	bool ageGate = false;
	bool autocache = true;

	/// <summary>
	/// State that determines if the publisher wishes to show an interstitial in the chance of a consumers user experience.
	/// </summary>
	bool showInterstitial = true;

	/// <summary>
	/// State that determines if the publisher wishes to show rewarded video in the chance of a consumers user experience.
	/// </summary>
	bool showRewardedVideo = true;

	/// <summary>
	/// Set once in Start from whether the SDK was initialized at that moment; it gates HasVideoAd,
	/// IsVideoAdTriggerAvailable and CheckVideoReward.
	/// </summary>
	bool hasAvailableVideo = false;
	bool hasAvailableOfferWall = false;

	/// <summary>
	/// Delegate of the pending video, set by PlayRewardVideo and invoked by whichever of the
	/// completion handler or the post-close check runs first, after which it is cleared so the
	/// other does nothing.
	/// </summary>
	RewardVideoCompleteDelegate videoCallback;
	Dictionary<string, string> locations;

	public event OfferWallRewardComplete OnOfferWallRewardReceived;

	void Start () {

		SubscribeEvents ();

		Chartboost.setAutoCacheAds(autocache);

		hasAvailableVideo = Chartboost.isInitialized ();

		Debug.LogFormat ("Is Initialized: {0}", hasAvailableVideo);

		// Keys are the string forms of CBLocation values, the same form didCompleteRewardedVideo
		// builds for its lookup; values become the rewardType handed to the callback.
		locations = new Dictionary<string, string> ();
		locations.Add(CBLocation.HeartRefillPopup.ToString(), "1Heart");
		locations.Add(CBLocation.FailPopup.ToString(), "CompensationPack");
		locations.Add(CBLocation.DailyRewardPopup.ToString(), "DailyRandomReward");

	}

	void SubscribeEvents ()
	{
		Chartboost.didInitialize += didInitialize;
		Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
		Chartboost.didDismissRewardedVideo += didDismissRewardedVideo;
		Chartboost.didCloseRewardedVideo += didCloseRewardedVideo;
		Chartboost.didClickRewardedVideo += didClickRewardedVideo;
		Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
		Chartboost.shouldDisplayRewardedVideo += shouldDisplayRewardedVideo;
		Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;
		Chartboost.didPauseClickForConfirmation += didPauseClickForConfirmation;
		Chartboost.willDisplayVideo += willDisplayVideo;
	}

	void didInitialize( bool status )
	{
		Debug.LogFormat("didInitialize: {0}",status);
	}

	void didFailToLoadRewardedVideo( CBLocation location, CBImpressionError error )
	{
		Debug.LogFormat("didFailToLoadRewardedVideo: {0} at location {1}", error, location);
	}

	void didDismissRewardedVideo( CBLocation location )
	{
		Debug.LogFormat("didDismissRewardedVideo: {0}",location);
	}

	void didCloseRewardedVideo( CBLocation location )
	{
		Debug.LogFormat("didCloseRewardedVideo: {0}",location);

		// Completion may arrive after the close event, so the failure report waits 0.1 seconds; a
		// completion inside that window clears the delegate and the coroutine then skips its call.
		StartCoroutine (WaitForVideoRewarded ());

		Screen.orientation = ScreenOrientation.Portrait;
	}

	void didClickRewardedVideo(CBLocation location)
	{
		Debug.LogFormat("didClickRewardedVideo: {0}",location);
	}

	void didCacheRewardedVideo( CBLocation location )
	{
		Debug.LogFormat("didCacheRewardedVideo: {0}",location);
	}

	bool shouldDisplayRewardedVideo(CBLocation location)
	{
		Debug.LogFormat ("shouldDisplayRewardedVideo @{0} : {1}", location, showRewardedVideo);
		return showRewardedVideo;
	}

	void didCompleteRewardedVideo(CBLocation location, int reward)
	{
		Debug.LogFormat("didCompleteRewardedVideo: reward {0} at location {1}", reward, location);

		if (videoCallback != null) {
			string locationName = location.ToString();
			// A completion for an unlisted location still counts as success but carries no reward
			// data.
			if (!locations.ContainsKey (locationName)) {
				videoCallback.Invoke (true, null);
			} else {
				AdsRewardData rwData = new AdsRewardData ();
				rwData.triggerName = locationName;
				rwData.rewardAmount = reward;
				rwData.rewardType = locations[locationName];
				videoCallback.Invoke (true, rwData);
			}
			videoCallback = null;
		}
	}

	void didPauseClickForConfirmation()
	{
	}

	void willDisplayVideo(CBLocation location){
		Debug.LogFormat ("willDisplayVideo: {0}", location);
	}

	void UnsubscribeEvents()
	{
		Chartboost.didInitialize -= didInitialize;
		Chartboost.didFailToLoadRewardedVideo -= didFailToLoadRewardedVideo;
		Chartboost.didDismissRewardedVideo -= didDismissRewardedVideo;
		Chartboost.didCloseRewardedVideo -= didCloseRewardedVideo;
		Chartboost.didClickRewardedVideo -= didClickRewardedVideo;
		Chartboost.didCacheRewardedVideo -= didCacheRewardedVideo;
		Chartboost.shouldDisplayRewardedVideo -= shouldDisplayRewardedVideo;
		Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
		Chartboost.didPauseClickForConfirmation -= didPauseClickForConfirmation;
		Chartboost.willDisplayVideo -= willDisplayVideo;
	}

	#region IAdsMediator
	public bool HasVideoAd {
		get { return hasAvailableVideo;	}
	}

	public bool IsVideoAdTriggerAvailable (string triggerPoint){
		// Both must hold: the SDK was initialized at Start and the trigger is one of the mapped
		// location names.
		return hasAvailableVideo && locations.ContainsKey (triggerPoint);
	}

	public void PlayRewardVideo (string zone, RewardVideoCompleteDelegate completeDelegate){
		Debug.LogFormat ("PlayRewardVideo zone {0}", zone);

		// Unknown zones return without showing a video or calling the delegate, so the caller gets
		// no answer at all.
		if(!locations.ContainsKey(zone))
			return;

		Chartboost.showRewardedVideo (CBLocation.locationFromName(zone));

		videoCallback = completeDelegate;
	}

	public void CheckVideoReward (CheckVideoCompleteDelegate completeDelegate){
		if (completeDelegate != null) {
			completeDelegate.Invoke (hasAvailableVideo);
		}
	}

	IEnumerator WaitForVideoRewarded(){
		yield return new WaitForSeconds (0.1f);

		if (videoCallback != null) {
			videoCallback.Invoke (false, null);
			videoCallback = null;
		}
	}

	public void CheckInterstitial (CheckInterstitialRequestDelegate completeDelegate){
	}

	public void ShowInterstitial (InterstitialAdsClosedDelegate completeDelegate){
	}

	public void SetIapAmount(float amount){

	}
	#endregion

	#region MonoBehaviour

	/// <summary>
	/// Handlers are detached while the app is paused and attached again when it resumes.
	/// </summary>
	void OnApplicationPause (bool isPaused){
		if (isPaused) {
			UnsubscribeEvents ();
		} else {
			SubscribeEvents ();
		}
	}

	void OnDestroy (){
		UnsubscribeEvents ();
	}
	#endregion

	#region IOfferWallNetwork
	public bool HasOfferWall {
		// Always reports no offer wall, whatever RequestOfferWall passes to its delegate.
		get { return false; }
	}

	public void RequestOfferWall(RequestOfferWallComplete completeDelegate){
		if (completeDelegate != null) {
			completeDelegate.Invoke (hasAvailableOfferWall);
		}
	}

	public void ShowOfferWall(){

	}
	#endregion
}

/// <summary>
/// Reward details passed to the video delegate on success: the location name, the mapped reward
/// type and the amount the SDK reported.
/// </summary>
public class AdsRewardData
{
	public string triggerName;
	public string rewardType;
	public int rewardAmount;
}
