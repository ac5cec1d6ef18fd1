/*
 * Facebook user details held as plain value-type structs, with a wrapper around a flat data
 * record.
 */
namespace v1
{
    /// <summary>
    /// Struct to store all properties of FB User
    /// </summary>
    public struct PersonalUser
    {
        /// <summary>
        /// Because this is a struct field, the whole data record is copied each time a PersonalUser
        /// is assigned or passed by value.
        /// </summary>
        public PersonalUserData personalData;
    }

    public struct PersonalUserData
    {
        public string facebookID;
        public string firstName;
        public string lastName;
        public string gender;
        public string locale;
        public string link;
        public string timeZone;
        public string devices;
        public string email;
        public string location;
        /// <summary>
        /// In a default instance, totalFriends is 0 and every string field is null.
        /// </summary>
        public int totalFriends;
    }
}
