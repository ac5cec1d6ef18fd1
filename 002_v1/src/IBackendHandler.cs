using System;
using System.Collections;
using UnityEngine;
using v1;
 
# region Delegates
/// <summary>
/// Shared by RequestStarted and RequestStopped; the method arrives as a string, not as an
/// IWWW2_HttpMethod value.
/// </summary>
public delegate void RequestNotification(string url, string method);
# endregion

/// <summary>
/// Init takes the game id, token and version; user id, user item id and access token default to
/// null, and timeout defaults to 20. The MakeBackendRequest overload without a body takes no HTTP
/// method, while both body overloads require one. Only the IJsonSerializable overload accepts
/// custom headers. The events report request start, request stop and a 401 response.
/// SimulateFailure is for debugging.
/// </summary>
public interface IBackendHandler 
{
	
	# region Public interface methods
		
	/// <summary>
	/// Inits the BackendHandler with game parameters.
	/// </summary>
	/// <param name='engine'>
	/// instance for running async
	/// </param>
	/// <param name='gameId'>
	/// backend game_id provided by backend team
	/// </param>
	/// <param name='gameToken'>
	/// backend game_token provided by backend team
	/// </param>
	/// <param name='gameVersion'>
	/// game version
	/// </param>
	/// <param name='userId'>
	/// existing user id in backend database
	/// </param>
	/// <param name='userItemId'>
	/// existing user item id in backend database
	/// </param>
	/// <param name='accessToken'>
	/// authorization access token for backend requests
	/// </param>
	void Init(MonoBehaviour engine, string gameId, string gameToken, string gameVersion, string userId = null, string userItemId = null, string accessToken = null, float timeout = 20f);

	/// <summary>
	/// Makes backend request.
	/// </summary>
	/// <param name='url'>
	/// url of request
	/// </param>
	/// <param name='callback'>
	/// optional. callback to call after request
	/// </param>
	void MakeBackendRequest (string url, BackendCallback callback);
		
	/// <summary>
	/// Makes backend request.
	/// </summary>
	/// <param name='url'>
	/// url of request
	/// </param>
	/// <param name='callback'>
	/// optional. callback to call after request
	/// </param>
	/// <param name='body'>
	/// optional. body of post request
	/// </param>
	/// <param name='httpMethod'>
	/// required. HTTP method of request
	/// </param>
	void MakeBackendRequest (string url, BackendCallback callback, v1.IJsonSerializable body, IWWW2_HttpMethod httpMethod, Hashtable customHeaders = null);

	/// <summary>
	/// Makes backend request.
	/// </summary>
	/// <param name='url'>
	/// url of request
	/// </param>
	/// <param name='callback'>
	/// optional. callback to call after request
	/// </param>
	/// <param name='body'>
	/// optional. body of post request
	/// </param>
	/// <param name='httpMethod'>
	/// required. HTTP method of request
	/// </param>
	void MakeBackendRequest (string url, BackendCallback callback, string body, IWWW2_HttpMethod httpMethod);

 	/// <summary>
 	/// Clears registered callbacks for failed requests
 	/// </summary>	
	void ClearRegisteredCallbacks ();
		
	/// <summary>
	/// Gets current user_id.
	/// </summary>
	/// <returns>
	/// user_id
	/// </returns>
	string GetUserID();
	
	/// <summary>
	/// Gets current user_item_id.
	/// </summary>
	/// <returns>
	/// user_item_id
	/// </returns>
	string GetUserItemID();
	
	/// <summary>
	/// Tells whether the device has any internet connection.
	/// </summary>
	/// <returns><c>true</c> if Internet is available, <c>false</c> otherwise</returns>
	bool HasInternetConnectivity();

	/// <summary>
	/// Occurs when request was started.
	/// </summary>
	event RequestNotification RequestStarted;
	
	/// <summary>
	/// Occurs when request was stopped.
	/// </summary>
	event RequestNotification RequestStopped;

	/// <summary>
	/// Occurs when unauthorized request (401) happens.
	/// </summary>
	event Action OnUnauthorizedRequest;

	/// <summary>
	/// Enable/disable failed requests. For debugging.
	/// </summary>
	/// <value><c>true</c> if simulate failure; otherwise, <c>false</c>.</value>
	bool SimulateFailure { get; set; }
		
	#endregion
}
