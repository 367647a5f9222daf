/*
 * Signs the player in with retries and sets up identity validation. Init starts a coroutine that
 * wakes every 10 seconds until the state is Authenticated, starting a new attempt only when none
 * is running. Callbacks on the main thread set the state, and on success they pass the user and
 * device ids to error analytics and tracking. Init also builds the identity service with Google
 * Play as the primary provider.
 */
using System.Collections;
using System.Collections.Generic;
using Alsanor.Foundation.Json;
using Alsanor.Lambda.Control.Monad;
using Alsanor.Services;
using Alsanor.Services.Authentication;
using Alsanor.Services.ErrorAnalytics;
using Alsanor.Services.Identity;
using static Alsanor.Services.SBS;
using Alsanor.Tracking;
using NLog;
using Promises;
using UnityEngine;
using System;
using Alsanor.ThreadSafe.Unity3D;

public static class AuthenticationService
{
	const int AUTHENTICATION_TIMEOUT = 30; // authentication timeout in seconds

	const float AUTHENTICAT_RETRY_INTERVALL = 10f; // 10 seconds 

	static IdentityService _identityService;

	public static AuthenticationState authenticationState
	{
		get;
		private set;
	}
	
	public static void Init ()
	{
		ErrorAnalytics.AddBreadcrumb("Init auth service");
		Authenticate();
        InitIdentityService();
	}
	
	static void Authenticate ()
	{
		// Starts the coroutine through a promise; nothing here reads the promise's result.
		Promises.Promise.WithCoroutine<int>(AuthenticationCoroutine);
	}

    static IEnumerator AuthenticationCoroutine()
	{
		while (authenticationState != AuthenticationState.Authenticated)
		{
			// While an attempt is Authenticating, the loop only waits, so at most one request is
			// in flight. After a failure sets NotAuthenticated, the next pass retries, up to 10
			// seconds later.
			if (authenticationState != AuthenticationState.Authenticating)
			{
				authenticationState = AuthenticationState.Authenticating;
                // The callbacks are queued onto the main thread, where the coroutine that reads
                // authenticationState also runs.
                Authentication.AuthenticateAsync(AUTHENTICATION_TIMEOUT)
					.QueueOnMainThread(
						HandleAuthenticationPromiseFulfilled,
						HandleAuthenticationPromiseFailed);
			}
			yield return new WaitForSeconds(AUTHENTICAT_RETRY_INTERVALL);
		}
	}

    static void HandleAuthenticationPromiseFulfilled(bool success)
    {
        // A false result is treated like a rejected promise: the state falls back to
        // NotAuthenticated and the coroutine retries.
        authenticationState = success ? AuthenticationState.Authenticated : AuthenticationState.NotAuthenticated;
        if (success)
        {
            UserContext ctx = Authentication.GetUserContext();
            ErrorAnalytics.UpdateSbsInfo(ctx.device_id, ctx.user_id);
            Tracking.sbsUserId = Authentication.GetUserContext().user_id;
            NLog.Log.Info("SBS : AUTHENTICATION SUCCESSFUL [USER_ID = " + ctx.user_id + ", DEVICE_ID = " + ctx.device_id + "]");

        }
        else
        {
            NLog.Log.Info("SBS : AUTHENTICATION FAILED");
        }
    }

    static void HandleAuthenticationPromiseFailed(Exception error)
    {
        // Resets the state so that the coroutine tries again; the error itself is only logged as a
        // warning.
        authenticationState = AuthenticationState.NotAuthenticated;
        Alsanor.Services.ErrorAnalytics.Log.Warning(error);
    }


    static void InitIdentityService()
    {
        GooglePlayIdentityProvider primaryProvider = new GooglePlayIdentityProvider();
        // Google Play is the only provider; the list of secondary providers is empty, and identity
        // data lives under the application data path.
        _identityService = new IdentityService(
            IdentityServiceIntegration, 
            new PrimaryIdentityProvider(primaryProvider), // primary identity provider    
            new List<IIdentityProvider>(), 
            HandleIdentityConflict, // conflict handler
            Paths.ApplicationDataPath);
        _identityService.ValidateIdentities();
    }

    /// <summary>
    /// Logs the IdentityResult side and wraps it again unchanged; the value returned by Bind is not
    /// used.
    /// </summary>
    public static void HandleIdentityConflict(Either<IdentityResult, IdentityConflict> result)
    {

        Either.Bind<IdentityResult, IdentityConflict, IdentityResult>(result, res => {

            NLog.Log.Info("result: " + res);
            
            return Either.Return<IdentityResult, IdentityConflict>(res);
        });
    }
}
