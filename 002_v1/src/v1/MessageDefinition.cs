/*
 * Numbers each manager, utility, object and popup that can send or receive a MessageData, whose To
 * and From properties hold these ids. Each constant is a distinct int from 1 to 65, and no
 * constant takes 36, so a new id must avoid every value listed here. MessageData.DESTINATION_TYPE
 * reuses SCENE_MANAGER and POPUP_MANAGER, so changing either value also changes those
 * destinations.
 */
using UnityEngine;

namespace v1
{
    public class MessageDefinition
    {
        /// <summary>
        /// Ids start at 1, so a MessageData whose To or From still holds the int default of 0
        /// matches none of them.
        /// </summary>
        public const int BOARD_MANAGER = 1;

        public const int CUBES_MANAGER = 2;

        public const int LEVEL_MANAGER = 3;

        public const int GAMESCENE_MANAGER = 4;

        public const int LEVELSELECT_MANAGER = 5;

        /// <summary>
        /// MessageData.DESTINATION_TYPE.MANAGER_POP is defined as this value, so a message built
        /// with either constant carries the same To value.
        /// </summary>
        public const int POPUP_MANAGER = 6;

        public const int CUBE_OBJECT = 7;

        public const int OBSTACLE_OBJECT = 8;

        public const int PORTAL_OBJECT = 9;

        public const int PORTAL_MANAGER = 10;

        public const int PURCHASE_UTILITY = 11;

        public const int GETGOLD_POPUP = 12;

        public const int CHARTBOOST_UTILITY = 13;

        public const int SERVER_USER_MANAGER = 14;

        public const int ADSVERTISMENT_UTILITY = 15;

        public const int SCENESTATE_MANAGER = 16;

        public const int WELCOME_SCENE = 17;

        public const int FLURRY_UTILITY = 18;

        public const int TAPJOY_UTILITY = 19;

        public const int OPTION_POPUP = 20;

        public const int LANGUAGE_POPUP = 21;

        public const int HOWTOPLAY_POPUP = 22;

        public const int ERROR_POPUP = 23;

        public const int BRIEF_POPUP = 24;

        public const int INFO_POPUP = 25;

        public const int SHOP_POPUP = 26;

        public const int CONFIRMBUYCHARM_POPUP = 27;

        public const int MAIL_POPUP = 28;

        public const int NOTICKET_POPUP = 29;

        public const int BOOSTER_MANAGER = 30;

        /// <summary>
        /// MessageData.DESTINATION_TYPE.MANAGER_SCENE equals this id, while SCENESTATE_MANAGER is
        /// the separate id 16, so the two are distinct values in To and From.
        /// </summary>
        public const int SCENE_MANAGER = 31;

        public const int CONGRATSBUYCHARM_POPUP = 32;

        public const int SERVERDOWN_POPUP = 33;

        public const int CREDIT_POPUP = 34;

        public const int UNLOCK_BOOSTER_POPUP = 35;

        /// <summary>
        /// Ids resume at 37 after UNLOCK_BOOSTER_POPUP's 35.
        /// </summary>
        public const int GOOGLE_PLAY_SERVICE_MANAGER = 37;

        public const int ACHIEVEMENT_MANAGER = 38;

        public const int COMINGSOON_POPUP = 39;

        public const int ASKPASSPORT_POPUP = 40;

        public const int FAILSUMMARY_POPUP = 41;

        public const int WINSUMMARY_POPUP = 42;

        public const int FAILCONFIRMATION_POPUP = 43;

        public const int REWARD_POPUP = 44;

        public const int RATEUS_POPUP = 45;

        public const int SENDUSEMAIL_POPUP = 46;

        public const int CONNECTTOFACEBOOK_POPUP = 47;

        public const int BOOSTERUNLOCKED_POPUP = 48;

        public const int VIDEOREWARD_POPUP = 49;

        public const int SHAREEVENT_POPUP = 50;

        public const int GENERIC_MESSAGE_POPUP = 51;

        public const int BUY_BOOSTERPACK_POPUP = 52;

        public const int GOOGLE_GAME_PLAY_POPUP = 53;

        public const int INVITEREWARD_POPUP = 54;

        public const int INVITE_POPUP = 55;

        public const int DAILY_REWARD_POPUP = 56;

        public const int DAILY_PROGRESS_POPUP = 57;

        public const int DAILY_GATE_POPUP = 58;

        public const int DAILY_CHALLENGE_POPUP = 59;

        public const int EVENT_REWARD_POPUP = 60;

        public const int SEASONAL_PROGRESS_POPUP = 61;

        public const int WORLD_NAVIGATION_POPUP = 62;

        public const int STARTER_PACK_POPUP = 63;

        public const int STARTER_PACK_CONFIRMATION_POPUP = 64;

        /// <summary>
        /// This is the highest id in the list, so a new constant can take 66 or another unused
        /// value.
        /// </summary>
        public const int UNLIMITED_HEART_POPUP = 65;
    }
}
