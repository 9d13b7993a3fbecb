/*
 * Configures and activates the Google Play Games platform, then signs in the local user and waits
 * until sign-in reports back or a 15-second timer runs out. The sign-in callback and the timer
 * both set one static flag, and the caller's coroutine yields until that flag is true.
 */
using System.Collections;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine;

namespace system
{
    internal static class GooglePlayGameInit
    {
        internal static IEnumerator InitPlayGames()
        {
            Debug.Log("Start init playgames at " + Time.realtimeSinceStartup);
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
                .WithInvitationDelegate((invitation, autoAccept) => { })
                .RequestServerAuthCode(false)
                .RequestIdToken()
                .Build();

            PlayGamesPlatform.InitializeInstance(config);
            // recommended for debugging:
            PlayGamesPlatform.DebugLogEnabled = true;
            // Activate the Google Play Games platform
            PlayGamesPlatform.Activate();

            if (Social.Active != null)
            {
                ui.scene.Global.Instance.StartCoroutine(WaitPlayGamesInit());
                Social.localUser.Authenticate(success =>
                {
                    _playGameInitCompleted = true;
                    if (success)
                    {
                        stat.StatEvents.Global.GooglePlayGameConnected();
                    }
                });
            }

            yield return new WaitUntil(() => _playGameInitCompleted);

            Debug.Log("End init playgames at " + Time.realtimeSinceStartup);
        }

        /// <summary>
        /// Shared by the sign-in callback and the timeout and never reset, so once set it stays
        /// true for later calls.
        /// </summary>
        private static bool _playGameInitCompleted;

        private static IEnumerator WaitPlayGamesInit()
        {
            // Fallback so the wait in InitPlayGames still ends if authentication never calls back;
            // WaitForSeconds counts scaled game time.
            yield return new WaitForSeconds(15);
            _playGameInitCompleted = true;
        }
    }
}
