using System;
using System.Collections;
using System.Collections.Generic;
using system.localization;
using ui.scene.splashLoader;
using UnityEngine;
using utils.lang;

namespace system.init
{
    /// <summary>
    /// One start-up run: the assets branch (index, downloads, library, language, sprites) and the
    /// user branch (registration, auth, billings) run side by side, and the first error halts
    /// both. Instantiate makes a fresh run, so a retry starts clean.
    /// </summary>
    public class GameInit
    {
        public enum ErrorStateType
        {
            None,
            SomethingWentWrong,
            Network,
            UpdateRequired
        }

        private static readonly string[] Packs = {"ani", "clan", "coregame", "mission", "res", "ui", "village"};

        private readonly MonoBehaviour _owner;

        public static GameInit Instance { get; private set; }

        public ProgressLoader Progress { get; } = new ProgressLoader();

        public Action<ProgressPartType, ProgressPartType> OnStateChanged = (type, from) => { };

        public ErrorStateType ErrorState { get; private set; }

        public bool HasErrors => ErrorState != ErrorStateType.None;

        /// <summary>
        /// The title and the text of the error window.
        /// </summary>
        public Pair<L, L> ErrorMessages
        {
            get
            {
                switch (ErrorState)
                {
                    case ErrorStateType.UpdateRequired:
                        return new Pair<L, L>(L.Wnd.Title.Update.Required, L.Error.Msg.Update.Required);
                    case ErrorStateType.None:
                        return new Pair<L, L>(null, null);
                    default:
                        return new Pair<L, L>(L.Wnd.Title.Error, L.Error.Msg.Something_went_wrong);
                }
            }
        }

        private GameInit(MonoBehaviour owner)
        {
            _owner = owner;
        }

        public static void Instantiate(MonoBehaviour owner)
        {
            Instance = new GameInit(owner);
            Indexer.DownloadCurrent = 0;
        }

        /// <summary>
        /// The first error stays, except that UpdateRequired replaces any other.
        /// </summary>
        public void Error(ErrorStateType type)
        {
            if (!HasErrors || type == ErrorStateType.UpdateRequired)
                ErrorState = type;
        }

        /// <summary>
        /// Stops the running branch when an error has been raised.
        /// </summary>
        public void CheckHalt()
        {
            if (HasErrors)
                throw new HaltException();
        }

        public IEnumerator Run(Action onComplete)
        {
            var helper = new CoroutineHelper(_owner);
            var assetsDone = false;
            var userDone = false;
            _owner.StartCoroutine(Guard(Indexer.ProcessIndexer(Packs, helper), () => assetsDone = true));
            _owner.StartCoroutine(Guard(Loader.UserInit(helper), () => userDone = true));
            yield return new WaitUntil(() => assetsDone && (userDone || HasErrors));
            onComplete();
        }

        /// <summary>
        /// Steps the branch and the routines it nests by hand, so that a halt ends it quietly and
        /// any other exception raises SomethingWentWrong instead of leaving start-up hanging.
        /// </summary>
        private IEnumerator Guard(IEnumerator branch, Action done)
        {
            var stack = new Stack<IEnumerator>();
            stack.Push(branch);
            while (stack.Count > 0)
            {
                object current;
                try
                {
                    if (!stack.Peek().MoveNext())
                    {
                        stack.Pop();
                        continue;
                    }
                    current = stack.Peek().Current;
                }
                catch (HaltException)
                {
                    break;
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                    Error(ErrorStateType.SomethingWentWrong);
                    break;
                }

                if (current is IEnumerator nested)
                    stack.Push(nested);
                else
                    yield return current;
            }
            done();
        }

        private class HaltException : Exception
        {
        }
    }
}
