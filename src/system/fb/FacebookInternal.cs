/*
 * Handles Facebook login with the email read permission and, on success, links the account on the
 * server using the resulting access token. A private helper requests the user's friends list and
 * only logs the result.
 */
using System.Collections.Generic;
using api;
using Facebook.Unity;
using UnityEngine;

namespace system.fb {
	public static class FacebookInternal {
		static bool _authRequested = false;
		static bool _authorized = false;

		private static void GetAppFriends() {
			// Returns without a request when no user is logged in.
			if (!FB.IsLoggedIn) {
				return;
			}
			FB.API("/me/friends?fields=id,name", HttpMethod.GET, delegate(IGraphResult result) {
				Debug.Log("/me/friends::complete");
				Debug.Log("/me/friends: " + result.ResultList + " / " + result.RawResult + " / ");
			});
		}

		public static void Login() {
			List<string> read_permissions = new List<string>();
			read_permissions.Add("email");
			FB.LogInWithReadPermissions(read_permissions, delegate(ILoginResult result) {
				Debug.Log("loginWithReadPermissions: " + result.AccessToken + " / " + FB.IsLoggedIn);
				// Error is checked first, then cancellation; the account is linked only when
				// neither holds and a raw result is present.
				if (!string.IsNullOrEmpty(result.Error)) {
					Debug.Log("err:" + result.Error);
				}
				else if (result.Cancelled) {
					Debug.Log("canceled:" + result.Cancelled);
				}
				else if (!string.IsNullOrEmpty(result.RawResult)) {
					R.AttachFacebookAccount(result.AccessToken.TokenString, res => {
						Debug.Log("AttachFacebookAccount:result=" + res);
					}, err => {
					});
				}
			});
		}
	}
}
