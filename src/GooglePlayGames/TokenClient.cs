/*
 * Token access for the player. The email and access token can be read directly, while the email
 * and the ID token can also be delivered through callbacks.
 */
using GooglePlayGames.BasicApi;
using System;
namespace GooglePlayGames {
	internal interface TokenClient {
		string GetEmail ();
		void GetEmail (Action<CommonStatusCodes, string> callback);
		string GetAccessToken ();
		void GetIdToken (string serverClientId, Action<string> idTokenCallback);
		void SetRationale (string rationale);
	}
}
