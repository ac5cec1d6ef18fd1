/*
 * A backend client contract. Init takes a MonoBehaviour, the game id, token and version, and an
 * optional user id, user item id and access token, with a timeout of 20 by default.
 * MakeBackendRequest sends to a url and answers through a BackendCallback.
 */
using UnityEngine;

namespace v1
{
    public interface IBackendHandler
    {
        //properties
        bool SimulateFailure { get; set; }

        //public methods
        void Init(MonoBehaviour engine, 
                    string gameId, 
                    string gameToken, 
                    string gameVersion, 
                    string userId = null, 
                    string userItemId = null, 
                    string accessToken = null,
                    float timeout = 20f);

        /// <summary>
        /// The three overloads differ only in the body: none, an IJsonSerializable or a raw string,
        /// and the last two also take an HTTP method.
        /// </summary>
        void MakeBackendRequest(string url, BackendCallback callback, bool compressed);
        void MakeBackendRequest(string url, BackendCallback callback, IJsonSerializable body, IWWW2_HttpMethod httpMethod, bool compressed);
        void MakeBackendRequest(string url, BackendCallback callback, string body, IWWW2_HttpMethod httpMethod, bool compressed);
        string GetUserID();
        string GetUserItemID();

        bool HasInternetConnectivity();
    }
}
