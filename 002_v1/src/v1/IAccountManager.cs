using System;
using UnityEngine;

namespace v1 {
	/// <summary>
	/// Account state exposed after Init completes.
	/// </summary>
	public interface IAccountManager {
		// Public Properties =======
		bool IsLoggedIn { get; }
		string AccountId { get; }
		string AccessToken { get; }

		string SocialName { get; }
		string SocialUserId { get; }

		string UserItemId { get; }
		string Email { get; }
		// =========================

		void Init(MonoBehaviour engine, ISocialHelper socialHelper, System.Action<bool> callback);
		/// <summary>
		/// The callback receives a success flag and a string.
		/// </summary>
		void Login(System.Action<bool, string> callback);
		void Logout();
	} // end of public interface IAccountManager
} // end of namespace v1
