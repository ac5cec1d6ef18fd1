using System;
using UnityEngine;
using FyberPlugin;

namespace v1 {
    public class FyberAdsManager : MonoBehaviour, IVideoAdsManager
    {
        public static FyberAdsManager Instance;

        bool isRewardAvailable;
        bool isInterstitialAvailable;
        bool isCheckingForVideo;

        RewardVideoCompleteDelegate         completeDel;
        CheckVideoCompleteDelegate          checkVideoRewardDel;
        CheckInterstitialRequestDelegate    checkInterstitialDel;
        InterstitialAdsClosedDelegate       closeInterestitialDel;

        private FyberPlugin.Ad videoAd;
        private FyberPlugin.Ad interstitialAd;
        private FyberPlugin.Ad offerWallAd;

        private DateTime timeOfVideoFetch = DateTime.MinValue;

        #region Fields
        [Header("Android")]
        [SerializeField]
        private string androidGameId;
        [SerializeField]
        private string androidSecurityToken;
        [Header("iOS")]
        [SerializeField]
        private string iosGameId;
        [SerializeField]
        private string iosSecurityToken;
        [Header("Amazon")]
        [SerializeField]
        private string amazonGameId;
        [SerializeField]
        private string amazonSecurityToken;
        #endregion

        public event CheckVideoCompleteDelegate OnHasVideoAdsEvent;

        public bool HasVideoAd {
            get {
                return videoAd != null;
            }
        }

        public bool HasInterstitialAd {
            get {
                return interstitialAd != null;
            }
        }

        public bool HasOfferWallAd {
            get {
                return offerWallAd != null;
            }
        }

        void Awake() {
            StatusText.AddStatusText("FyberAdsManager.Awake");

            Instance = this;
            DontDestroyOnLoad(this);
        }

        void Start(){
            StatusText.AddStatusText("FyberAdsManager.Start");

            #if UNITY_ANDROID
            string GameId = androidGameId;
            string SecurityToken = androidSecurityToken;
            #elif UNITY_IPHONE
            string GameId = iosGameId;
            string SecurityToken = iosSecurityToken;
            #elif UNITY_AMAZON
            string GameId = amazonGameId;
            string SecurityToken = amazonSecurityToken;
            #else
            string GameId = androidGameId;
            string SecurityToken = androidSecurityToken;
            #endif

            FyberLogger.EnableLogging(Debug.isDebugBuild);

            FyberCallback.AdAvailable += FyberCallback_AdAvailable;
            FyberCallback.AdNotAvailable += FyberCallback_AdNotAvailable;
            FyberCallback.RequestFail += FyberCallback_RequestFail;
            FyberCallback.AdStarted += FyberCallback_AdStarted;
        	FyberCallback.AdFinished += FyberCallback_AdFinished;

            FyberPlugin.Fyber.With(GameId)
                .WithSecurityToken(SecurityToken)
                .Start();

            User.SetAppVersion("1.44.04");
        }

        #region Callbacks
        private void FyberCallback_AdFinished(AdResult adFinishResult){
            if ( adFinishResult.AdFormat == AdFormat.InterstitialVideo ) {
                if (closeInterestitialDel != null) 
                    closeInterestitialDel(adFinishResult.Message);
            } else if ( adFinishResult.AdFormat == AdFormat.RewardedVideo ) {
                if (completeDel != null) 
                    completeDel(adFinishResult.Message == "CLOSE_FINISHED");

                isRewardAvailable = false;
            }
        }

        private void FyberCallback_AdStarted(Ad startedAd) {
            if ( startedAd.AdFormat == AdFormat.InterstitialVideo ) {
                interstitialAd = null;
            } else if (startedAd.AdFormat == AdFormat.Offerwall) {
                offerWallAd = null;
            } else if (startedAd.AdFormat == AdFormat.RewardedVideo) {
                videoAd = null;
            }
        }

        private void FyberCallback_RequestFail(RequestError requestError) {
            Debug.LogWarningFormat("[Fyber] Error in Ad Request: {0}", requestError.Description);
            if (isCheckingForVideo) FyberCallback_AdNotAvailable(AdFormat.RewardedVideo);
        }
        
        private void FyberCallback_AdNotAvailable(AdFormat adFormat) {
            if (adFormat == AdFormat.InterstitialVideo) {
                isInterstitialAvailable = false;
                interstitialAd          = null;

                if (checkInterstitialDel != null) checkInterstitialDel( false );
            } else if (adFormat == AdFormat.Offerwall) { 
                offerWallAd = null;
            } else if (adFormat == AdFormat.RewardedVideo) {
                timeOfVideoFetch = DateTime.MinValue ;
                isRewardAvailable = false;
                isCheckingForVideo = false;
                videoAd = null;

                if (checkVideoRewardDel != null) checkVideoRewardDel( false );
                if (OnHasVideoAdsEvent != null) OnHasVideoAdsEvent(false);
            }
        }

        private void FyberCallback_AdAvailable(Ad adResult) {
            if (adResult.AdFormat == AdFormat.InterstitialVideo) {
                isInterstitialAvailable = true;
                interstitialAd          = adResult;

                if (checkInterstitialDel != null) 
                    checkInterstitialDel(true);

            } else if (adResult.AdFormat == AdFormat.Offerwall) {
                offerWallAd = adResult;
            } else if (adResult.AdFormat == AdFormat.RewardedVideo) {
                timeOfVideoFetch            = DateTime.Now.Add(new TimeSpan(0,3,0));
                isRewardAvailable           = true;
                isCheckingForVideo          = false;
                videoAd                     = adResult;
                
                if (checkVideoRewardDel != null) checkVideoRewardDel(true);
                if (OnHasVideoAdsEvent != null) OnHasVideoAdsEvent(true);
                
            }
        }

        #endregion

        public void CheckVideoReward(CheckVideoCompleteDelegate callback)
        {
            if (isCheckingForVideo)
                return;

            checkVideoRewardDel = callback;

            if (IsRewardVideoAvailable)
            {
                if (checkVideoRewardDel != null) checkVideoRewardDel(true);
                if (OnHasVideoAdsEvent != null) OnHasVideoAdsEvent(true);
            }
            else
            {
                isCheckingForVideo = true;
                var requester = RewardedVideoRequester.Create();
                requester.Request();
            }
        }

        public bool IsRewardVideoAvailable
        {
            get
            {
                return isRewardAvailable && timeOfVideoFetch > DateTime.Now;
            }
        }

        public void PlayRewardVideo(string zone = null, RewardVideoCompleteDelegate completeDelegate = null)
        {
            if (videoAd != null)
            {
                completeDel = completeDelegate;
                videoAd.Start();
            }
        }

        public void CheckInterstitial(CheckInterstitialRequestDelegate completeDelegate = null)
        {
            checkInterstitialDel = completeDelegate;

            var requester = InterstitialRequester.Create();
            requester.Request ();
        }

        public void ShowInterstitial(InterstitialAdsClosedDelegate closeDelegate = null){
            if (interstitialAd != null)
            {
                closeInterestitialDel = closeDelegate;
                interstitialAd.Start ();
            }
        }

        #region User
        public void AddToIapAmount(float value){
            var isIap = User.GetIap();
            if ((isIap == null ) || (!(bool)isIap)) {
                User.SetIap(true);    
            }

            float baseIAP = PlayerPrefs.GetFloat ("Fyber/IAPAmount", 0.0f);
            baseIAP += value;

            PlayerPrefs.SetFloat ("Fyber/IAPAmount", baseIAP);
            PlayerPrefs.Save ();

            User.SetIapAmount (baseIAP);
        }
        #endregion

    }

}
