/*
 * Plain data holders for a player's account, their friends, friends who can be invited, and the
 * result of a request sent to a list of social ids. Only AccountData fills in values in
 * GenerateDefaultData. The two friend lists are List subclasses themselves, so their default is
 * simply an empty list.
 */
using System;
using System.Collections.Generic;

namespace v1
{
    public class AccountData : IUserData
    {
        public string AccountId;
        public string SocialUserId;
        public string AccessToken;
        public DateTime AccessTokenExpiredDate;
        public string SocialName;
        public string UserItemId;
        public string Email;

        /// <summary>
        /// SocialUserId and Email are not set here and keep whatever they held. DateTime.MinValue
        /// is the earliest date that can be represented, so it lies before any real expiry time.
        /// </summary>
        public void GenerateDefaultData()
        {
            AccountId = "NoId";
            AccessToken = string.Empty;
            SocialName = string.Empty;
            AccessTokenExpiredDate = DateTime.MinValue;
            UserItemId = "0";
        }
        public void HandleVersionUpdates() { }
    }

    public class FriendDataList : List<FriendData>, IUserData
    {
        public FriendDataList() { }

        public void GenerateDefaultData() { }
    }

    public class FriendData
    {
        public string SocialId;
        public string Name;
    }

    public class InvitableFriendList : List<InvitableFriendData>, IUserData
    {
        public InvitableFriendList() { }

        public void GenerateDefaultData() { }

        /// <summary>
        /// Copies the given list's entries into a new InvitableFriendList and leaves the input
        /// unchanged; a null input makes AddRange throw.
        /// </summary>
        public static InvitableFriendList ConvertFromList(List<InvitableFriendData> list)
        {
            InvitableFriendList returnList = new InvitableFriendList();
            returnList.AddRange(list);

            return returnList;
        }
    }

    public class InvitableFriendData
    {
        public string InvitationId;
        public string Name;
        public string ProfilePictureUrl;
    }

    public class FBRequestResult
    {
        public string requestId;
        public List<string> facebookIdList;
    }
}
