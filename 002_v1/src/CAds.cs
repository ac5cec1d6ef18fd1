/*
 * Shared ad callback types: an interstitial-closed callback with a reason, and offer-wall results
 * carrying success, message and gold amount.
 */
using UnityEngine;

# region Delegates
public delegate void InterstitialAdsClosedDelegate(string reason);
public delegate void OfferWallRewardComplete( OfferWallResult result );public struct OfferWallResult
{
	public 		bool 	success;
	public 		string 	message;
	public 		int 	goldAmount;
}
public delegate void RequestOfferWallComplete ( bool hasOfferWall );
# endregion
