/*
 * Builds the game's client configuration from two sources and hands it to the rest of the game. A
 * bundled JSON file supplies the defaults. Each time the remote resource helper reports updated
 * resources, a fresh copy of those defaults is loaded and overlaid with special-event,
 * dynamic-store, video-ad and weekend-event sections read from named remote resources.
 * SwrveConfigManager owns a nested ServerConfigManager, listens to its OnReceivedNewData event,
 * copies CurrentConfig into LoadedData and then asks VideoAdsController to reload. Init must run
 * before Destroy or any read of LoadedData, and until the first update arrives LoadedData holds
 * the default config.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JsonFx.Json;
using UnityEngine;
using v1;

/// <summary>
///     Current Swrve Config Manager Version : V1
///     This instance would use as a config manager for LevelSelectReward and 
/// </summary>
public class SwrveConfigManager
{
    /// <summary>
    /// Created only in Init, and Destroy dereferences it, so Destroy must not be called before
    /// Init.
    /// </summary>
    private ServerConfigManager serverConfigManager;
    /// <summary>
    /// This is the config other code reads through GetInstance().LoadedData. After Init it is
    /// DefaultConfig, and each update replaces it wholesale with the newly built CurrentConfig.
    /// </summary>
    public ClientConfigData LoadedData { get; private set; }
    /// <summary>
    /// Holds the last SwrveConfigManager constructed. It is null until a constructor has run.
    /// </summary>
    private static SwrveConfigManager instance;

    /// <summary>
    /// Returns whichever instance was constructed most recently, or null if none has been
    /// constructed.
    /// </summary>
    public static SwrveConfigManager GetInstance()
    {
        return instance;
    }

    public SwrveConfigManager()
    {
        instance = this;
    }

    /// <summary>
    ///     
    ///     כל מה שנטען מה SERVER נטען ל serverConfigData
    ///     ולאחר מכן הוא מחויל ל LoadedData
    ///     
    ///     ואז כל מה שצריך להתיחס אליו לוקח אותו מ 
    ///     SwrveConfigManager.GetInstance().LoadedData
    /// </summary>
    public void Init()
    {
        StatusText.AddStatusText("SwrveConfigManager.Init");

        serverConfigManager = new ServerConfigManager();
        // The listener is attached before the inner Init subscribes to resource updates, so every
        // update raised from then on reaches UpdateConfigData.
        serverConfigManager.OnReceivedNewData.AddListener(UpdateConfigData);
        serverConfigManager.Init();

        // LoadedData is null on the first Init. On a repeated Init it keeps the value from an
        // earlier update instead of falling back to the defaults.
        if (LoadedData == null)
        {
            LoadedData = serverConfigManager.DefaultConfig;
        }
    }

    public void Destroy()
    {
        // Undoes Init in reverse: it detaches this listener, then has the inner manager drop its
        // resource-update subscription.
        serverConfigManager.OnReceivedNewData.RemoveListener(UpdateConfigData);
        serverConfigManager.Destroy();
    }

    /// <summary>
    ///     This method is simple.
    ///     retreive config data from serverconfig manager
    ///     and set it as new loaded data
    /// 
    ///     this method should change to new function when there is new 
    ///     need for new kind of config 
    /// </summary>
    private void UpdateConfigData()
    {
        // This assigns the same object CurrentConfig refers to, so both names share one instance
        // until the next update builds a new one.
        LoadedData = serverConfigManager.CurrentConfig;

        // Runs after LoadedData is replaced, so anything InitLoadingData reads through
        // GetInstance().LoadedData sees the new data.
        VideoAdsController.GetInstance().InitLoadingData();
    }


       
    /// <summary>
    /// Turns remote resource attribute maps (string to string) into a ClientConfigData. Each
    /// Process method looks up one top-level resource by a fixed name, follows its slot entries to
    /// further resources by name, and writes one section into CurrentConfig.
    /// </summary>
    public class ServerConfigManager
    {
        /// <summary>
        /// LoadDefaultConfig reads DEFAULT_CONFIG_FILE, and saveConfig writes under
        /// DEFAULT_CONFIG_FILE_SAVE.
        /// </summary>
        private const string DEFAULT_CONFIG_FILE = "ClientConfigData.json";
        private const string DEFAULT_CONFIG_FILE_SAVE = "ClientConfigData";

        /// <summary>
        /// -------------------------------------------------------------
        /// [BEGIN]
        ///     KEY for Special event
        /// </summary>
        private const string KEY_SPECIAL_EVENT_CONFIG_VERSION = "VersionID";
        /// <summary>
        /// Any key of the top-level special-event resource that contains this text is treated as a
        /// slot, and its value names one event's resource. The match is a substring test, so keys
        /// such as SpecialEvenData_1 and SpecialEvenData_B both qualify.
        /// </summary>
        private const string KEY_SPECIAL_EVENT_CONFIG_DATASLOT = "SpecialEvenData_";

        /// <summary>
        /// This key is also read from the weekend resource by convertWeekendRawDataToConfigData.
        /// </summary>
        private const string KEY_EVENT_DATA_MINIMUM_LEVEL = "StartEventAfterLevelID";
        private const string KEY_EVENT_DATA_LEVEL_REWARD_CONFIG = "SpecialEventConfig";
        private const string KEY_EVENT_DATA_EVENT_ID = "EventID";
        private const string KEY_EVENT_DATA_EVENT_NAME = "EventName";
        private const string KEY_EVENT_DATA_ICON_NAME = "IconName";
        private const string KEY_EVENT_DATA_START_DATE = "StartDate";
        private const string KEY_EVENT_DATA_END_DATE = "EndDate";
        private const string KEY_EVENT_DATA_SCENE_NAME = "SceneName";

        /// <summary>
        /// X is replaced with a 1-based slot number. For slot 3 the keys become Level_3_ID,
        /// Level_3_RewardType and Level_3_Amount.
        /// </summary>
        private const string KEY_EVENT_LEVEL_CONFIG_LEVEL_ID = "Level_X_ID";
        private const string KEY_EVENT_LEVEL_CONFIG_REWARDTYPE = "Level_X_RewardType";
        private const string KEY_EVENT_LEVEL_CONFIG_REWARD_AMOUNT = "Level_X_Amount";

        /// <summary>
        ///     ใช้สำหรับเรียก Resource ที่ server ชื่อ SpecialEvenConfig
        /// </summary>
        private const string CURRENT_SPECIAL_EVENT_CONFIG_VERSION = "SpecialEvenConfig_V6";

        /// <summary>
        ///     [END]
        /// 
        ///     KEY for Special event
        /// -------------------------------------------------------------
        /// </summary>

        /// <summary>
        /// -------------------------------------------------------------
        /// [BEGIN]
        ///     KEY for Weekend event
        /// </summary>
        private const string KEY_WEEKEND_EVENT_AVALIABLE_REWARD = "AvaliableRewardList";
        /// <summary>
        /// The weekend resource must hold every key in this group, because
        /// convertWeekendRawDataToConfigData indexes each one directly.
        /// </summary>
        private const string KEY_WEEKEND_EVENT_IGNORE_LEVEL = "IgnoreLevelList";
        private const string KEY_WEEKEND_EVENT_COOLDOWN = "CooldownDuration";
        /// <summary>
        /// These use the same strings as KEY_EVENT_DATA_START_DATE and KEY_EVENT_DATA_END_DATE and
        /// are parsed the same way, as dd-MM-yyyy.
        /// </summary>
        private const string KEY_WEEKEND_EVENT_START_DATE = "StartDate";
        private const string KEY_WEEKEND_EVENT_END_DATE = "EndDate";
        /// <summary>
        ///     ใช้สำหรับเรียก Resource ที่ server ชื่อ WeekendEvenConfig
        /// </summary>
        private const string CURRENT_WEEKEND_EVENT_CONFIG_VERSION = "WeekendEvenConfig_V1";

        /// <summary>
        ///     [END]
        /// 
        ///     KEY for Weekend event
        /// -------------------------------------------------------------
        /// </summary>

        public ClientConfigData DefaultConfig { get; private set; }
        /// <summary>
        /// Null until the first resource update. It is rebuilt from scratch on every update.
        /// </summary>
        public ClientConfigData CurrentConfig { get; private set; }
        /// <summary>
        /// Raised once per resource update, after all four sections have been written.
        /// </summary>
        public UnityEngine.Events.UnityEvent OnReceivedNewData = new UnityEngine.Events.UnityEvent();

        /// <summary>
        /// 
        /// [BEGIN] Init 
        /// 
        /// </summary>
        public void Init()
        {
            // Defaults load synchronously before the subscription, so DefaultConfig is ready when
            // SwrveConfigManager.Init reads it right after this call returns.
            DefaultConfig = LoadDefaultConfig();

            SwrvePluginHelper.GetInstance().OnResourcesUpdate += OnResourceUpdate;
        }

        public void Destroy()
        {
            SwrvePluginHelper.GetInstance().OnResourcesUpdate -= OnResourceUpdate;
        }
        /// <summary>
        /// 
        /// [END] Init 
        /// 
        /// </summary>

        /// <summary>
        /// -------------------------------------------------
        ///     below is the running of the method when a resource has been updated
        /// 
        /// </summary>
        /// 
        private void OnResourceUpdate()
        {
            // Starts from a freshly deserialized copy of the defaults, not from the previous
            // CurrentConfig. A section whose resource is absent therefore falls back to its
            // default value.
            CurrentConfig = LoadDefaultConfig();
            /// special event level configuration
            ProcessSpecialLevelConfigData();
            /// Dynamic store
            ProcessDynamicStoreControlData();
            /// Monetization
            ProcessVideoAdControlData();
            /// Weekend Event
            ProcessWeekendConfigData();

            // If any Process step throws, for example on a missing required key, this line is not
            // reached and listeners are not told about the partly built CurrentConfig.
            OnReceivedNewData.Invoke();
        }



        /// <summary>
        /// ----------------------------------------------------
        ///  Below is the process of special level event configuration from servers
        /// 
        /// </summary>
        /// 
        private void ProcessSpecialLevelConfigData()
        {
            var specialEventConfig = new SpecialEventConfigList();
            var levelConfigDataList = new Dictionary<string, string>();
            
            // A null map means the special-event resource is absent, and the section from the
            // defaults stays in place.
            levelConfigDataList = SwrvePluginHelper.GetInstance().GetResourceAttributes(CURRENT_SPECIAL_EVENT_CONFIG_VERSION);
            if (levelConfigDataList == null)
            {
                return;
            }

            // VersionID is required, so a missing key throws KeyNotFoundException from the
            // dictionary indexer.
            specialEventConfig.VersionID = Convert.ToInt32(levelConfigDataList[KEY_SPECIAL_EVENT_CONFIG_VERSION]);

            // Dictionary enumeration order is not defined by slot number, so ConfigList order does
            // not follow the slot suffixes.
            foreach (var dataSlotname in levelConfigDataList.Keys)
            {
                if (!dataSlotname.Contains(KEY_SPECIAL_EVENT_CONFIG_DATASLOT))
                {
                    continue;
                }
                // Each slot value is itself a resource name, and getSpecialConfigData fetches and
                // converts that resource.
                specialEventConfig.ConfigList.Add(
                        getSpecialConfigData(levelConfigDataList[dataSlotname])
                    );
            }

            CurrentConfig.SpecialEventLevelConfig = specialEventConfig;
        }

        /// <summary>
        /// Fetches one event resource by name and fills a SpecialEventConfigData from it. Every key
        /// read here is required, so a missing one throws KeyNotFoundException.
        /// </summary>
        private SpecialEventConfigData getSpecialConfigData(string name)
        {
            var eventData = new SpecialEventConfigData();
            var attributesData = new Dictionary<string, string>();

            attributesData = SwrvePluginHelper.GetInstance().GetResourceAttributes(name);

            if (attributesData == null)
            {
                /// if the resource doesn't have this property it will return null
                ///     if so, then stop processing
                return null;
            }
            else
            {

                /// geting general information
                eventData.EventID = Convert.ToInt32(attributesData[KEY_EVENT_DATA_EVENT_ID]);
                // Unlike the ID fields, EventName, IconName and SceneName are copied as plain
                // strings with no parsing.
                eventData.EventName = attributesData[KEY_EVENT_DATA_EVENT_NAME];
                eventData.IconName = attributesData[KEY_EVENT_DATA_ICON_NAME];
                eventData.StartEventAfterLevelID = Convert.ToInt32(attributesData[KEY_EVENT_DATA_MINIMUM_LEVEL]);
                eventData.SceneName = attributesData[KEY_EVENT_DATA_SCENE_NAME];

                /// geting DateTime information
                eventData.StartDate = convertStringDateTime(attributesData[KEY_EVENT_DATA_START_DATE]);
                // Rebuilds the date at midnight from year, month and day only. For example,
                // "25-12-2016" becomes 25 December 2016 00:00.
                eventData.StartDate = new DateTime(eventData.StartDate.Year, eventData.StartDate.Month, eventData.StartDate.Day, 0, 0, 0);

                // The end date is normalized the same way as the start date. An unparsable string
                // comes back as DateTime.MinValue.
                eventData.EndDate = convertStringDateTime(attributesData[KEY_EVENT_DATA_END_DATE]);
                eventData.EndDate = new DateTime(eventData.EndDate.Year, eventData.EndDate.Month, eventData.EndDate.Day, 0, 0, 0);

                /// some time if the config is incorrect it could depend too much
                /// since we rely on date time in many places so if we get incorrect data we
                /// now have to remove and revert it back to default date
                if (checkAndResetDatetimeIfError(eventData.StartDate, eventData.EndDate))
                {
                    // If either date failed to parse, both are reset to DateTime.MinValue, so a
                    // half-valid range is never kept. For example, start "2016-08-07" (wrong
                    // format) and a valid end give two MinValue dates.
                    eventData.StartDate = new DateTime();
                    eventData.EndDate = new DateTime();
                }

                // The attribute value is the name of a further resource that lists the per-level
                // rewards.
                eventData.LevelAndRewardData = getLevelAndRewardDataList(attributesData[KEY_EVENT_DATA_LEVEL_REWARD_CONFIG]);

                return eventData;
            }
        }


        /// <summary>
        ///     This method is only for creating 
        /// 
        ///     R&D won't use this, it is only for mocking
        ///     this is only for 
        ///     ~~universal raw data for configuration of Special Event.
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, string> createDebugRawDataForSocialEventConfigData()
        {
            // Shows the attribute shape getSpecialConfigData expects: dates in dd-MM-yyyy, numeric
            // IDs as strings, and the reward-config entry naming another resource.
            return new Dictionary<string, string> {
                { KEY_EVENT_DATA_EVENT_ID , "6" },
                { KEY_EVENT_DATA_EVENT_NAME , "SportEvent" },
                { KEY_EVENT_DATA_ICON_NAME , "SportEvent" },
                { KEY_EVENT_DATA_LEVEL_REWARD_CONFIG , "Sport_Level_Config" },
                { KEY_EVENT_DATA_START_DATE , "07-08-2016" },
                { KEY_EVENT_DATA_END_DATE , "27-08-2020" },
                { KEY_EVENT_DATA_MINIMUM_LEVEL , "21" },
                { KEY_EVENT_DATA_SCENE_NAME , "LevelSelectSportDay" }
            };
        }

        /// <summary>
        /// Builds a level map shaped like the one getLevelAndRewardDataList reads. Each of the 15
        /// slots gets an ID, slots 1, 4, 7, 11 and 15 also get a reward type, and only slot 1 gets
        /// an amount. For example, i=1 yields Level_1_ID "sum2_1", Level_1_RewardType Pack28 and
        /// Level_1_Amount "1".
        /// </summary>
        private Dictionary<string, string> createDebugRawDataForLevelRewardConfig()
        {
            var retVal = new Dictionary<string, string>();

            for (int i = 1; i <= 15; i++)
            {
                var keyID = KEY_EVENT_LEVEL_CONFIG_LEVEL_ID;
                retVal.Add(keyID.Replace("X", i.ToString()), "sum2_" + i.ToString());

                var keyRewardType = KEY_EVENT_LEVEL_CONFIG_REWARDTYPE;
                keyRewardType = keyRewardType.Replace("X", i.ToString());

                var keyAmount = KEY_EVENT_LEVEL_CONFIG_REWARD_AMOUNT;
                keyAmount = keyAmount.Replace("X", i.ToString());

                switch (i)
                {
                    case 1:
                        retVal.Add(keyRewardType, RewardPackData.REWARD_BOOSTER_PACK_28);
                        retVal.Add(keyAmount, "1");
                        break;
                    case 4:
                        retVal.Add(keyRewardType, RewardPackData.REWARD_BOOSTER_PACK_29);
                        break;
                    case 7:
                        retVal.Add(keyRewardType, RewardPackData.REWARD_BOOSTER_PACK_30);
                        break;
                    case 11:
                        retVal.Add(keyRewardType, RewardPackData.REWARD_BOOSTER_PACK_31);
                        break;
                    case 15:
                        retVal.Add(keyRewardType, RewardPackData.REWARD_BOOSTER_PACK_32);
                        break;
                    default:
                        break;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Reads the numbered level slots from the named resource. It returns an empty list when
        /// the resource is absent, and otherwise returns one entry per slot.
        /// </summary>
        private List<SpecialEventLevelAndRewardData> getLevelAndRewardDataList(string name)
        {
            var retVal = new List<SpecialEventLevelAndRewardData>();
            var levelDataList = new Dictionary<string, string>();

            levelDataList = SwrvePluginHelper.GetInstance().GetResourceAttributes(name);
            // A missing resource gives no level slots.
            if (levelDataList == null)
            {
                return retVal;
            }

            // Counts the keys that contain "_ID", so Level_1_ID through Level_15_ID give 15. The
            // loop then expects them numbered 1..slotCount, and a gap such as a missing Level_2_ID
            // makes the indexer below throw KeyNotFoundException.
            var slotCount = levelDataList.Keys.Where(x => x.Contains("_ID")).Count();

            /// start with index one not zero
            for (int i = 1; i <= slotCount; i++)
            {
                var keyID = KEY_EVENT_LEVEL_CONFIG_LEVEL_ID;
                keyID = keyID.Replace("X", i.ToString());

                var keyRewardType = KEY_EVENT_LEVEL_CONFIG_REWARDTYPE;
                keyRewardType = keyRewardType.Replace("X", i.ToString());

                var keyAmount = KEY_EVENT_LEVEL_CONFIG_REWARD_AMOUNT;
                keyAmount = keyAmount.Replace("X", i.ToString());

                SpecialEventLevelAndRewardData data = new SpecialEventLevelAndRewardData();
                data.LevelID = levelDataList[keyID];
                // RewardType and Amount are optional per slot. When one is absent, that field
                // keeps whatever SpecialEventLevelAndRewardData starts with.
                if (levelDataList.ContainsKey(keyRewardType))
                {
                    data.RewardType = levelDataList[keyRewardType];
                }
                if (levelDataList.ContainsKey(keyAmount))
                {
                    data.Amount = Convert.ToInt32(levelDataList[keyAmount]);
                }
                retVal.Add(data);
            }
            return retVal;
        }

        /// <summary>
        /// 
        /// [END]
        /// ----------------------------------------------------
        /// </summary>
        ///  

        private DateTime convertStringDateTime(string dateTime)
        {
            // TryParseExact sets dt to DateTime.MinValue when parsing fails (wrong format, null or
            // empty), and the failure is not reported. Callers detect a bad date by comparing with
            // new DateTime().
            DateTime dt = new DateTime();
            DateTime.TryParseExact(
                dateTime, "dd-MM-yyyy",
                CultureInfo.InvariantCulture, DateTimeStyles.None, out dt);
            return dt;
        }

        /// <summary>
        /// Returns true when either date equals default(DateTime), which is the value
        /// convertStringDateTime yields for unparsable text. It does not check that the start comes
        /// before the end.
        /// </summary>
        private bool checkAndResetDatetimeIfError(DateTime startDate,DateTime endDate)
        {
            DateTime resetDateTime = new DateTime();
            if (startDate == resetDateTime || endDate == resetDateTime)
            {
                return true;
            }
            return false;
        }

        #region loading and saving json configuration files


        ///////////////////////////////////////////////////////////////
        // Below 
        // 
        // are methods for loading default
        //       json configuration file
        // and
        //       method for saving json configuration file to persistent data
        //   
        //   

        public ClientConfigData LoadDefaultConfig()
        {
            //Loads textfile as json string, not resource. 

            string json = FileManager.LoadAppFile(DEFAULT_CONFIG_FILE);

            // Each call deserializes a new ClientConfigData, which is what lets OnResourceUpdate
            // start from defaults that earlier updates have not touched.
            var jsonreader = new JsonReader(json.Trim());
            return jsonreader.Deserialize<ClientConfigData>();
        }

        private void saveConfig()
        {
            FileManager.SaveJson(CurrentConfig, DEFAULT_CONFIG_FILE_SAVE, false);
        }

        #endregion
            

        /// <summary>
        /// -----------------------------------------------------------
        /// 
        ///     Below is the process of dynamic store control data
        /// 
        /// </summary>
        /// <returns></returns>
        /// 

        private void ProcessDynamicStoreControlData()
        {
            // A null result leaves DynamicStoreData from the defaults unchanged.
            var dynamicStoreAttributesData = SwrvePluginHelper.GetInstance().GetResourceAttributes("DynamicShopConfig_V1");

            if (dynamicStoreAttributesData == null)
            {
                return;
            }

            var serverData = new DynamicStoreConfigData();

            // Boolean.Parse accepts "True" or "False" in any case and throws FormatException on
            // anything else.
            serverData.isActive = Boolean.Parse(dynamicStoreAttributesData["IsActive"]);
            // SlotCount drives the loop, so "2" reads Slot1 and Slot2, and each SlotN key up to
            // that count must exist.
            var slotCount = Int32.Parse(dynamicStoreAttributesData["SlotCount"]);

            serverData.shopItemOffers = new List<DynamicStoreConfigData.ShopItemOffer>();

            for (int i = 1; i <= slotCount; i++)
            {
                var shopItemOffer = new DynamicStoreConfigData.ShopItemOffer();
                // The slot value names the resource that holds one offer's attributes.
                var resourceName = dynamicStoreAttributesData[string.Format("Slot{0}", i)];
                var slotData = SwrvePluginHelper.GetInstance().GetResourceAttributes(resourceName);
                // A slot whose offer resource is missing is left out.
                if (slotData == null)
                {
                    continue;
                }

                // All four offer keys are required, and the number and flag are parsed strictly,
                // so bad text throws.
                shopItemOffer.storeIAP = slotData["StoreIAP"];
                shopItemOffer.replaceIAP = slotData["ReplaceStoreIAP"];
                shopItemOffer.amount = Int32.Parse(slotData["GoldAmount"]);
                shopItemOffer.isActive = Boolean.Parse(slotData["IsActive"]);

                serverData.shopItemOffers.Add(shopItemOffer);
            }
            // Replaces the whole section, so an offer whose resource was missing is simply absent
            // from the list.
            CurrentConfig.DynamicStoreData = serverData;
        }

        private Dictionary<string, string> CreateMockDynamicStoreControlData()
        {
            return new Dictionary<string, string>
            {
                {"IsActive","True" },
                {"SlotCount","1" },
                {"Slot1","DynamicShopItemOffer_1" }
            };
        }

        /// <summary>
        /// Per-offer data keyed by resource name, matching the Slot1 value in
        /// CreateMockDynamicStoreControlData.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> CreateMockDynamicStoreItemOfferData()
        {
            var retVal = new Dictionary<string, Dictionary<string, string>>();

            var itemData = new Dictionary<string, string>();
            itemData.Add("StoreIAP", "hard.currency.new");
            itemData.Add("ReplaceStoreIAP", "hard.currency.15");
            itemData.Add("GoldAmount", "200");
            itemData.Add("IsActive", "True");
            retVal.Add("DynamicShopItemOffer_1", itemData);

            return retVal;
        }

        /// <summary>
        /// 
        ///     [END] DynamicStore process
        /// 
        /// -----------------------------------------------------------
        /// </summary>

        /// <summary>
        /// 
        /// Below is the process for video ads
        /// 
        /// </summary>
        private void ProcessVideoAdControlData()
        {
            // A null result leaves VideoAdControlData from the defaults unchanged.
            var monetizationControlData = SwrvePluginHelper.GetInstance().GetResourceAttributes("VideoAdControlConfig_V1");

            if (monetizationControlData == null)
            {
                return;
            }

            var videoAdControlData = new VideoAdControllerData();

            // SlotCount and TotalTriggerAmountPerday are both required integers. For example,
            // SlotCount "2" reads Slot1 and Slot2.
            var slotCount = Int32.Parse(monetizationControlData["SlotCount"]);
            videoAdControlData.TotalTriggerAmountPerday = Int32.Parse(monetizationControlData["TotalTriggerAmountPerday"]);

            videoAdControlData.VideoAdDataList = new List<VideoAdData>();

            for (int i = 1; i <= slotCount; i++)
            {
                var videoData = new VideoAdData();
                var resourceName = monetizationControlData[string.Format("Slot{0}", i)];
                // Each slot value names a resource holding one ad's settings, which is converted
                // by convertVideoSettingToVideoData.
                var videoSettingData = SwrvePluginHelper.GetInstance().GetResourceAttributes(resourceName);
                
                videoData = convertVideoSettingToVideoData(videoSettingData);

                videoAdControlData.VideoAdDataList.Add(videoData);
            }
             
            // Replaces the whole video-ad section with the list built above.
            CurrentConfig.VideoAdControlData = videoAdControlData;
        }

        private Dictionary<string, string> createMockDataForVideoAdControl()
        {
            return new Dictionary<string, string> { 
                { "SlotCount" ,"2" },
                { "Slot1" , "VideoAdsData_Slot_1_V1" },
                { "Slot2" , "VideoAdsData_Slot_2_V1" },
                { "TotalTriggerAmountPerday" , "5" }
            };
        }
        /// <summary>
        ///     This method should be used as an universal 
        ///     rawdata for testing not as actual function to read data from resource {server}
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, Dictionary<string, string>> createMockVideoSetting()
        {
            // Settings keyed by the resource names that createMockDataForVideoAdControl lists as
            // Slot1 and Slot2.
            var retData = new Dictionary<string, Dictionary<string, string>>();

            var videoSetting = new Dictionary<string, string>();
            videoSetting.Add("CooldownTime", "1");
            videoSetting.Add("Reward", "CompensationPack");
            videoSetting.Add("IsRepeatable", "true");
            videoSetting.Add("ShowAmountPerday", "5");
            videoSetting.Add("Name", "LevelFail");
            videoSetting.Add("TriggerPoint", "FailPopup");
            retData.Add("VideoAdsData_Slot_1_V1", videoSetting);

            var videoSetting2 = new Dictionary<string, string>();
            videoSetting2.Add("CooldownTime", "6");
            videoSetting2.Add("Reward", "1Heart");
            videoSetting2.Add("IsRepeatable", "true");
            videoSetting2.Add("ShowAmountPerday", "2");
            videoSetting2.Add("Name", "HeartRefill");
            videoSetting2.Add("TriggerPoint", "HeartRefillPopup");
            retData.Add("VideoAdsData_Slot_2_V1", videoSetting2);

            return retData;
        }
        /// <summary>
        ///     This method controlling transfer data from 
        ///     rawdata to MonetizationControlData
        ///     <param name="data"></param>
        /// </summary>
        /// <returns></returns>
        private VideoAdData convertVideoSettingToVideoData(Dictionary<string, string> data)
        {
            // Name, CooldownTime, Reward, IsRepeatable, ShowAmountPerday and TriggerPoint must all
            // be present. The integers are parsed strictly and throw FormatException on bad text.
            var retVal = new VideoAdData();

            retVal.Name = data["Name"];
            retVal.CooldownTime = Int32.Parse(data["CooldownTime"]);
            retVal.Reward = data["Reward"];

            bool repeatable = false;
            // The key must exist, but an unparsable value such as "yes" leaves IsRepeatable at its
            // default instead of throwing, while "true" or "TRUE" sets it to true.
            if (Boolean.TryParse(data["IsRepeatable"], out repeatable))
            {
                retVal.IsRepeatable = repeatable;
            }

            retVal.ShowAmountPerday = Int32.Parse(data["ShowAmountPerday"]);
            retVal.TriggerPoint = data["TriggerPoint"];

            // InARow is the one optional key, and when it is absent the field keeps its default.
            if (data.ContainsKey("InARow"))
            {
                retVal.InARow = Int32.Parse(data["InARow"]);
            }

            return retVal;
        }



        /// <summary>
        /// 
        /// -----------------------------------------------------
        /// [BEGIN]
        ///     Below is the process of convertion from raw data to
        ///     WeeknedEventConfigData
        /// </summary>

        private void ProcessWeekendConfigData()
        {
            var weekendConfigData = new WeekendEventConfigData();
            var attributesData = new Dictionary<string, string>();

            // A null result leaves WeekendEventData from the defaults unchanged.
            attributesData = SwrvePluginHelper.GetInstance().GetResourceAttributes(CURRENT_WEEKEND_EVENT_CONFIG_VERSION);
            if (attributesData == null)
            {
                return;
            }

            weekendConfigData = convertWeekendRawDataToConfigData(attributesData);

            CurrentConfig.WeekendEventData = weekendConfigData;
        }


        /// <summary>
        ///     This method is specifically for storing 
        ///     raw data from the resource server for mocking
        /// 
        ///     R&D won't use this, it is only for mocking
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, string> createMockingDataForWeekendEvent()
        {
            // Shows the expected weekend shape: a comma-separated pack list, cooldown in hours,
            // "None" for the ignore list, and dd-MM-yyyy dates.
            return new Dictionary<string, string>
            {
                {KEY_WEEKEND_EVENT_AVALIABLE_REWARD,    "Pack11,Pack12"},
                {KEY_WEEKEND_EVENT_COOLDOWN,    "2"},
                {KEY_WEEKEND_EVENT_IGNORE_LEVEL,    "None"},
                {KEY_WEEKEND_EVENT_START_DATE,    "08-08-2016"},
                {KEY_WEEKEND_EVENT_END_DATE,    "20-08-2017"},
                {KEY_EVENT_DATA_MINIMUM_LEVEL, "50" }
            };
        }
        /// <summary>
        /// Converts the raw weekend map into WeekendEventConfigData. The reward list, cooldown,
        /// dates, minimum level and ignore list must all be present as keys.
        /// </summary>
        private WeekendEventConfigData convertWeekendRawDataToConfigData(Dictionary<string, string> rawData)
        {
            WeekendEventConfigData eventData = new WeekendEventConfigData();

            //geting reward
            var rewardList = rawData[KEY_WEEKEND_EVENT_AVALIABLE_REWARD];
            // "none" in any case means no rewards. Otherwise "Pack11,Pack12" calls
            // SetReward("Pack11",1) then SetReward("Pack12",1), and the entries are not trimmed,
            // so "Pack11, Pack12" passes " Pack12".
            if (rewardList.ToLowerInvariant() != "none")
            {
                var rewardStringList = rewardList.Split(',').ToList<string>();
                foreach (var rewardString in rewardStringList)
                {
                    eventData.SetReward(rewardString, 1);
                }
            }
            //geting cooldown
            eventData.CooldownDurationInHour = float.Parse(rawData[KEY_WEEKEND_EVENT_COOLDOWN], CultureInfo.InvariantCulture.NumberFormat);

            // ID and name are fixed here instead of being read from the resource.
            eventData.EventID = 1;
            eventData.EventName = "WeekendLevel";

            //start date end date
            eventData.StartDate = convertStringDateTime(rawData[KEY_WEEKEND_EVENT_START_DATE]);
            eventData.StartDate = new DateTime(eventData.StartDate.Year, eventData.StartDate.Month, eventData.StartDate.Day, 0, 0, 0);
            // Uses the same StartEventAfterLevelID key as special events, and the key is required.
            eventData.StartEventAfterLevelID = Convert.ToInt32(rawData[KEY_EVENT_DATA_MINIMUM_LEVEL]);
            eventData.EndDate = convertStringDateTime(rawData[KEY_WEEKEND_EVENT_END_DATE]);
            eventData.EndDate = new DateTime(eventData.EndDate.Year, eventData.EndDate.Month, eventData.EndDate.Day, 0, 0, 0);

            // Same rule as for special events: if either date failed to parse, both are reset to
            // DateTime.MinValue.
            if (checkAndResetDatetimeIfError(eventData.StartDate, eventData.EndDate))
            {
                eventData.StartDate = new DateTime();
                eventData.EndDate = new DateTime();
            }

            //geting ignore level
            var ignoreLevel = rawData[KEY_WEEKEND_EVENT_IGNORE_LEVEL];
            // The raw string, for example "None", is passed as-is, and WeekendEventConfigData does
            // the parsing.
            eventData.SetupIgnoreLevelList(ignoreLevel);

            return eventData;
        }


        /// <summary>
        /// 
        ///     [END]
        ///     Process of convertion from raw data to
        ///     WeeknedEventConfigData
        /// 
        /// -----------------------------------------------------
        /// </summary>
    }
}
