/*
 * Builds the parameter dictionaries the game hands to Facebook sharing and request calls, either
 * as a story URL under one key or as fixed message, title and recipient text. Host and app names
 * are static state that each URL getter reads through createFullUrl when it is accessed, so
 * SetHostName and SetAppName should run before any URL getter is read. The bracketed tokens such
 * as [Name] or [FriendId] are left as literal text, and nothing here substitutes them.
 */
using System.Collections.Generic;
using UnityEngine;

using Facebook.Unity;


namespace v1
{
    public class FacebookURL
    {

		/// <summary>
		/// Stays empty until SetHostName accepts a value; while empty, createFullUrl returns URLs
		/// that begin directly with the path.
		/// </summary>
		private static string hostName = string.Empty;
        private static string appName  = string.Empty;

        public FacebookURL()
        {

        }

        /// <summary>
        /// Write-once: the parameter is stored only while the field is still null or empty, so
        /// after the first non-empty value later calls are ignored. Passing null or empty leaves
        /// the field open for a later call.
        /// </summary>
        public static void SetHostName(string hostName)
        {
            if(string.IsNullOrEmpty(FacebookURL.hostName)){
                FacebookURL.hostName = hostName;
            }
        }

        /// <summary>
        /// Same write-once rule as SetHostName; the log line runs only when the value is actually
        /// stored.
        /// </summary>
        public static void SetAppName(string appName)
        {
            if(string.IsNullOrEmpty(FacebookURL.appName)){
                Debug.Log("FacebookURL.SetAppName :" + appName);
                FacebookURL.appName = appName;
            }
        }

        public static string AppName()
        {
            return appName;
        }

        /// <summary>
        /// Each read builds a new dictionary, so the URL reflects the host and app names current at
        /// that moment, not when the class loaded.
        /// </summary>
        public static Dictionary<string, string> FacebookCompletedLevelMessage {

            get
            {
                return new Dictionary<string, string>() {
                        { "level","" +
                                     createFullUrl("/complete_level/?levelNo=[LevelNo]&starGained=[StarGained]&scoreGained=[ScoreGained]&playerName=[Name]")} };
            }
        }

        public static Dictionary<string, string> FacebookGaveTicketMessage
        {
            get
            {
                return new Dictionary<string, string>() {
						{"heart", "" +
                                     createFullUrl("/give_heart/?playerName=[Name]")} };

            }
        }

        public static Dictionary<string, string> FacebookGavePassportMessage
        {
            get
            {
                return new Dictionary<string, string>() {
						{"map_piece", "" +
                                     createFullUrl("/give_mappiece/?playerName=[Name]")} };

            }
        }

        /// <summary>
        /// This and the next two messages all use the key "bomb" and differ only in the story path.
        /// </summary>
        public static Dictionary<string, string> FacebookCombineMultiFruitBombAndDynamiteMessage
        {
            get
            {
                return new Dictionary<string, string>() {
						{"bomb", "" +
                                     createFullUrl("/combine_superdynamite/?playerName=[Name]")} };

            }
        }

        public static Dictionary<string, string> FacebookCombineMultiFruitBombAndBombMessage
        {
            get
            {

                return new Dictionary<string, string>() {
						{"bomb", "" +
                                     createFullUrl("/combine_doublebomb/?playerName=[Name]")} };

            }
        }

        public static Dictionary<string, string> FacebookCombineMultiFruitBombAndMultiFruitBombMessage
        {

            get
            {

                return new Dictionary<string, string>() {
                        { "bomb","" +
                                     createFullUrl("/combine_megafruit/?playerName=[Name]")} };

            }
        }

        /// <summary>
        /// Carries four placeholders, including the friend's id, all left for the caller to fill
        /// in.
        /// </summary>
        public static Dictionary<string, string> FacebookPassFriendMessage
        {
            get
            {

                return new Dictionary<string, string>() {
                        { "profile","" +
                                     createFullUrl("/passed_friend/?playerName=[Name]&friendName=[FriendName]&levelNo=[LevelNo]&friendFbId=[FbId]")} };

            }
        }

        public static Dictionary<string, string> FacebookUnlockMessage
        {

            get
            {

                return new Dictionary<string, string>() {
						{"island", "" +
                                     createFullUrl("/unlock_island/?playerName=[Name]")} };

            }
        }

        public static Dictionary<string, string> FacebookUnlockBoosterMessage
        {

            get
            {

                return new Dictionary<string, string>() {
						{"booster", "" +
                                     createFullUrl("/unlock_booster/?playerName=[Name]&boosterType=[type]&boosterTitle=[title]")} };

            }
        }

        /// <summary>
        /// Unlike the URL getters above, these request messages are static fields holding one
        /// dictionary each, created once and returned as the same instance on every access.
        /// </summary>
        public static Dictionary<string, string> FacebookSendTicketToHelpFriendMessage = new Dictionary<string, string>(){
            { "message", "Here is a ticket!"},
            { "title", "Give a ticket to your friend!"},
            { "to", "[FriendId]"}};

        public static Dictionary<string, string> FacebookSendPassportToHelpFriendMessage = new Dictionary<string, string>(){
            { "message", "I will help you unlock the next episode!"},
            { "title", "Here is your passport!"},
            { "to", "[FriendId]"}};

        public static Dictionary<string, string> FacebookSendTicketRequestToFriendMessage = new Dictionary<string, string>(){
            { "message", "I'm out of tickets could you please send me one?"},
            { "title", "This friend can help you out!"},
            { "to", "[FriendId]"}};
        
        public static Dictionary<string, string> FacebookSendPassportRequestToFriendMessage = new Dictionary<string, string>(){
            { "message", "I need to unlock the next episode! Can you please help me out?"},
            { "title", "This friend can help you out!"},
            { "to", "[FriendId]"}};

        /// <summary>
        /// The plural request messages have no "to" entry, unlike the single-friend ones above.
        /// </summary>
        public static Dictionary<string, string> FacebookSendTicketRequestsToFriendsMessage = new Dictionary<string, string>(){
            { "message", "I'm out of tickets could you please send me one?"},
            { "title", "These friends can help you out!"}};

        public static Dictionary<string, string> FacebookSendPassportRequestsToFriendsMessage = new Dictionary<string, string>(){
            { "message", "I need to unlock the next episode! Can you please help me out?"},
            { "title", "These friends can help you out!"}};
        
        /// <summary>
        /// The methodUrl passed in already holds a "?" query, so appName is appended with "&amp;".
        /// For example, with hostName "H", appName "A" and "/give_heart/?playerName=[Name]", the
        /// result is "H/open_graph/stories/juicecubes/give_heart/?playerName=[Name]&amp;appName=A".
        /// </summary>
        private static string createFullUrl(string methodUrl)
        {
            // A language parameter is added only when Localization.code equals "ko"; for every
            // other code the URL carries none.
            string langParam = Localization.code == "ko" ? "&language=" + Localization.code : string.Empty;

            return hostName + "/open_graph/stories/juicecubes" + methodUrl
                + "&appName=" + appName
                + langParam;
        }
    }  
}
