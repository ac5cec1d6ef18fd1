/*
 * A social login and friends contract. It exposes login state, the access token and the user id,
 * and has Init, Login, a publish permission request, Logout and session validation. It also
 * fetches friend lists, sends and deletes requests, posts feed activity, logs events and loads
 * profile pictures. Most results come back through callbacks rather than return values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace v1
{
    public interface ISocialHelper
    {
        bool IsLoggedIn { get; }
        string AccessToken { get; }

        string SocialUserId { get; }

        void Init(Action callback);

        void Login(Action<bool, string> callback);

        void AskUserPublishPermission(Action callback);

        void Logout();

        void ValidateSession(Action<bool> callback);
        void GetFriends(Action<bool, FriendDataList> callback);
        void GetInviatableFriends(Action<bool, InvitableFriendList> callback);

        /// <summary>
        /// SendItem, AskItem, Invite and SendRequest all answer with a bool, a string and a string
        /// array. title defaults to empty on each of them except Invite, which requires it.
        /// </summary>
        void SendItem(string message, string itemId, string[] to, Action<bool, string, string[]> callback, string title = "");

        void AskItem(string message, string itemId, Action<bool, string, string[]> callback, string title = "");

        void Invite(string message, string[] to, Action<bool, string, string[]> callback, string title);

        /// <summary>
        /// to and excludesIds default to null and filters defaults to empty, so a call may pass
        /// only the message and the callback.
        /// </summary>
        void SendRequest(string message, Action<bool, string, string[]> callback, string title = "", string[] to = null, string filters = "", string[] excludesIds = null);

        void DeleteRequest(string requestId);

        void PostActivityFeed(string actionString, Dictionary<string, string> parameters);

        /// <summary>
        /// Both parameters and sum are optional and default to null.
        /// </summary>
        void LogEvent(string eventName, Dictionary<string, object> parameters = null, float? sum = null);

        /// <summary>
        /// This overload draws into a given Transform, while the next two hand a Texture to a
        /// callback.
        /// </summary>
        void LoadProfilePicture(string socialId, Transform target);
        void GetProfilePictureBySocialId(string socialId, Action<Texture> textureCallback);
        void GetProfilePictureByUrl(string url, Action<Texture> textureCallback);
    }
}
