/*
 * Lists every popup kind. The values are implicit and run in declaration order from 0 up to 72,
 * across 73 members, and the blank lines between groups do not affect the numbering. An example
 * trace: FacebookPurchasePopup is the thirty-first member, so its value is 30.
 */
namespace v1
{
    public enum POPUP_TYPE
    {
        /// <summary>
        /// WinPopup is 0, and each later member is one more than the member before it. Inserting a
        /// member anywhere above the end therefore shifts every value after it, which changes the
        /// meaning of any value stored or compared as an integer.
        /// </summary>
        WinPopup,
        BriefPopup,
        FailPopup,
        InfoPopup,
        OptionPopup,
        HowToPlayPopup,
        NoTicketPopup,
        WelcomePopup,
        GoldStorePopup,
        BriefMessagePopup,
        FailConfirmPopup,
        LanguagePopup,
        DebriefMessagePopup,
        ComingSoonPopup,
        BonusMessagePopup,
        ShopPopup,
        NoMoveMessagePopup,
        AskPassportPopup,
        UnlockBoosterPopup,
        ConfirmBuyCharmPopup,
        BriefInGamePopup,
        BoosterFlyInPopup,
        MailPopup,
        ErrorPopup,
        CongratsBuyCharmPopup,
        BoosterUnlockedPopup,
        RewardPopup,
        ServerDownPopup,
        CreditsPopup,
        CircleLoaderPopup,
        FacebookPurchasePopup,
        PassportRollPopup,
        InvitePopup,
        ShareEventPopup,
        RateUsPopup,
        SupportFriendPopup,
        ConnectToFacebookPopup,
        SeasonalRewardPopup_SelectChest,    // Seasonal popup -- 2017-18 && 2018-19
        SeasonalRewardPopup_FixedReward,    // Seasonal popup -- 2017-18 && 2018-19

        SeasonalGatePopup,
        MaintenancePopup,
        ForceUpdatePopup,

        WeeklyRewardPopup_Space, // Space theme popup
        WeeklyRewardPopup_Pirate, // Pirate theme popup
        BuyBoosterPackPopup,
        WeekendGatePopup,
        ScorePassedPopup,
        GooglePlayGamePopup,
        GoogleCloudSavingPopup,
        GenericMessagePopup,
        GenericMessagePopup_WatchAdsConfirmation,
        GenericMessagePopup_GetItems,
        GenericMessagePopup_Header,
        GenericMessagePopup_ThanksGivingGetItems,
        GenericMessagePopup_ItemInformation,
        RoulettePopup,
        GenericMessagePopup_MapTreasure,

        InviteRewardPopup,

        DailyChallengePopup,
        DailyProgressPopup,
        DailyRewardPopup_Normal,
        DailyRewardPopup_Special,
        DailyGatePopup,
        AnniversaryPopup,
        AdventCalendarPopup,
        AdventCalendarGetItemsPopup,
        SeasonalProgressPopup,
        WorldNavigationPopup,
        StarterPackPopup,
        StarterPackConfirmationPopup,
        UnlimitedHeartPopup,
        StorePopup,
        /// <summary>
        /// PrivacyPolicyPopup is last, at 72. Adding new members after it keeps all existing values
        /// unchanged.
        /// </summary>
        PrivacyPolicyPopup
    }
}
