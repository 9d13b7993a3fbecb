/*
 * Drives the user stage of game start-up and tracks overall loading progress. For a new user,
 * Loader.UserInit runs Play Games sign-in, registration and authentication in sequence. For a
 * stored user it runs Play Games and authentication in parallel. Either way it adds to the
 * UserInit share of progress. ProgressLoader keeps a weighted share per stage, summing to 1.0,
 * adds finished shares to an observable progress value and notifies GameInit of stage changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using api;
using state;
using system.storage;
using UnityEngine;
using ui.scene;
using ui.scene.splashLoader;
using utils.SimpleJSON;
using Convert = System.Convert;

namespace system.init
{
    public static class Loader
    {
        private static IEnumerator Register()
        {
            // Success and failure both set done, so the coroutine ends either way. Failure also
            // puts GameInit into an error state.
            var done = false;
            R.Registration(r =>
                {
                    LocalStorage.UserId = r.UserId;
                    LocalStorage.Secret = r.Token;
                    stat.StatEvents.Global.Registration();
                    done = true;
                },
                err =>
                {
                    GameInit.Instance.Error(GameInit.ErrorStateType.SomethingWentWrong);
                    stat.StatEvents.Global.RegistrationFailed();
                    done = true;
                });
            
            yield return new WaitUntil(() => done);
        }

        private static IEnumerator AuthAndBillings()
        {
            var done = false;
            // Waits until the library is ready or an error has been recorded, then calls CheckHalt
            // before any request is sent.
            yield return new WaitUntil(() => GameState.LibInit || GameInit.Instance.HasErrors);
            GameInit.Instance.CheckHalt();

            R.Auth(auth =>
            {
                GameState.UpdateState(auth["userInfo"]);
                if (auth["alliance"] != null)
                    GameState.UserProfile.ClanId = auth["alliance"].AsInt;

                stat.StatEvents.Global.Auth();
                
                // On success, done is set only in the billing callback, so billings are
                // initialised before the coroutine ends.
                R.GetBillings(response =>
                {
                    Billing.Instance.Init(response.ServerBillings);
                    done = true;
                }, err => { });
            }, err =>
            {
                stat.StatEvents.Global.AuthFailed();
                GameInit.Instance.Error(GameInit.ErrorStateType.SomethingWentWrong);
                done = true;
            });
            yield return new WaitUntil(() => done);
        }

        public static IEnumerator UserInit(CoroutineHelper helper)
        {
            var progress = GameInit.Instance.Progress;
            // An id of 0 means no registration is stored yet, so Register must run before
            // authentication; the string is parsed as base 10.
            if (Convert.ToInt32(LocalStorage.UserId, 10) == 0)
            {
                yield return GooglePlayGameInit.InitPlayGames();
                // Each of the three steps adds a third of the UserInit share: 0.1 / 3 ≈ 0.033 of
                // total progress.
                progress.IncProgress(ProgressPartType.UserInit, 1.0 / 3);
                
                yield return Register();
                progress.IncProgress(ProgressPartType.UserInit, 1.0 / 3);
                
                yield return AuthAndBillings();
                progress.IncProgress(ProgressPartType.UserInit, 1.0 / 3);
            }
            else
            {
                // A registered user can authenticate while Play Games is still signing in. The
                // full share is added once both finish.
                yield return helper.Parallel(
                    GooglePlayGameInit.InitPlayGames(),
                    AuthAndBillings()
                );
                
                progress.IncProgress(ProgressPartType.UserInit, 1);
            }
        }
    }

    public class ProgressLoader
    {
        public readonly ui.x.prop.AVar<double> Progress;
        public readonly ui.x.prop.AVar<localization.L> Message;

        private ProgressPartType _current;
        public readonly Dictionary<ProgressPartType, double> ProgressParts = new Dictionary<ProgressPartType, double>
        {
            {ProgressPartType.GetIndexer, 0.05},
            {ProgressPartType.DownloadIndexer, 0.05},
            {ProgressPartType.DownloadAssets, 0.5},
            {ProgressPartType.InitLib, 0.02},
            {ProgressPartType.SetLanguage, 0.02},
            {ProgressPartType.LoadAssets, 0.26},
            {ProgressPartType.UserInit, 0.1},
        };

        public ProgressLoader()
        {
            Progress = ui.x.prop.AVar<double>.New(0);
            Message = new ui.x.prop.AVar<localization.L>(localization.L.Fixed("hello"));
        }

        public void StageChangeTo(ProgressPartType type, ProgressPartType from = ProgressPartType.Null,
            bool incProgress = true)
        {
            // Finishing the previous stage adds its full share before the new stage is announced.
            // With from left as Null, nothing is added.
            if (@from != ProgressPartType.Null && incProgress)
            {
                IncProgress(@from);
            }

            GameInit.Instance.OnStateChanged(type, @from);
        }

        public void CompleteStage(ProgressPartType type)
        {
            IncProgress(type);
        }

        public void IncProgress(ProgressPartType type, double slicePart = 1)
        {
            GameInit.Instance.OnStateChanged(type, ProgressPartType.Null);
            // E.g. DownloadAssets with slicePart 0.5 adds 0.5 * 0.5 = 0.25. A type missing from
            // ProgressParts, such as Null, throws KeyNotFoundException.
            IncProgress(slicePart * ProgressParts[type]);
        }

        private void IncProgress(double progress)
        {
            Progress.Set(Progress.Get() + progress);
        }

        public void MoveTotalProgress(ProgressPartType from, ProgressPartType to)
        {
            MoveProgress(from, to, 1);
        }

        public void MoveProgress(ProgressPartType from, ProgressPartType to, double percent)
        {
            // percent is capped at 1, so at most the whole share moves and the total stays the
            // same. E.g. moving 0.5 of DownloadAssets (0.5) to LoadAssets (0.26) leaves 0.25 and
            // 0.51.
            var f = ProgressParts[from] * Math.Min(1, percent);
            ProgressParts[from] -= f;
            ProgressParts[to] += f;
        }
    }
}
