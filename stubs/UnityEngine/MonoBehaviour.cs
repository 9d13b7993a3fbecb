// Stand-in for Unity's UnityEngine.MonoBehaviour and its coroutines (Coroutine, WaitUntil,
// WaitForSeconds): Start and Update are found by name and called by the frame loop in
// Stubs.Runtime; a coroutine is a stack of enumerators stepped once a frame. A yielded
// enumerator runs at once, nested; a yielded Coroutine is waited for, and the waiter goes on as
// soon as it ends; anything else (null, WaitUntil, WaitForSeconds, WWW) is first checked on the
// next frame.
using System;
using System.Collections;
using System.Collections.Generic;
using Stubs;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool Started;

        /// <summary>
        /// Runs the routine up to its first yield at once, then steps it each frame.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(this, routine);
            Runtime.Coroutines.Add(coroutine);
            coroutine.Run();
            return coroutine;
        }
    }

    public sealed class Coroutine
    {
        private readonly MonoBehaviour _owner;
        private readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
        private readonly List<Coroutine> _waiters = new List<Coroutine>();
        private object _wait;
        private int _waitFrame;
        private float _waitUntilTime;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            _owner = owner;
            _stack.Push(routine);
        }

        internal bool Ended { get; private set; }

        /// <summary>
        /// Called once a frame: goes on when what the coroutine waits for is there. It ends when
        /// its behaviour is destroyed.
        /// </summary>
        internal void Tick()
        {
            if (Ended)
            {
                return;
            }
            if (_owner.Destroyed || _owner.gameObject == null || _owner.gameObject.Destroyed)
            {
                Ended = true;
                return;
            }
            bool ready;
            try
            {
                ready = Ready();
            }
            catch (Exception e)
            {
                Fail(e);
                return;
            }
            if (ready)
            {
                Run();
            }
        }

        private bool Ready()
        {
            if (Runtime.FrameCount <= _waitFrame)
            {
                return false;
            }
            switch (_wait)
            {
                case WaitForSeconds _:
                    // The epsilon keeps float rounding from costing a frame.
                    return Time.time >= _waitUntilTime - 0.0001f;
                case WaitUntil until:
                    return until.Predicate();
                case Coroutine other:
                    return other.Ended;
                case WWW www:
                    return www.WaitDone();
                default:
                    return true;
            }
        }

        /// <summary>
        /// Steps the innermost enumerator until something is yielded that has to wait. A yielded
        /// enumerator runs at once, nested; an exception ends the coroutine.
        /// </summary>
        internal void Run()
        {
            try
            {
                while (_stack.Count > 0)
                {
                    var top = _stack.Peek();
                    if (!top.MoveNext())
                    {
                        _stack.Pop();
                        continue;
                    }
                    var yielded = top.Current;
                    if (yielded is IEnumerator nested)
                    {
                        _stack.Push(nested);
                        continue;
                    }
                    if (yielded is Coroutine other)
                    {
                        if (other.Ended)
                        {
                            continue;
                        }
                        other._waiters.Add(this);
                    }
                    _wait = yielded;
                    _waitFrame = Runtime.FrameCount;
                    if (yielded is WaitForSeconds seconds)
                    {
                        _waitUntilTime = Time.time + seconds.Seconds;
                    }
                    return;
                }
                End();
            }
            catch (Exception e)
            {
                Fail(e);
            }
        }

        /// <summary>
        /// An exception ends the coroutine; it is logged (or thrown on, see Stubs.Host.ThrowOnError).
        /// </summary>
        private void Fail(Exception e)
        {
            _stack.Clear();
            Ended = true;
            Runtime.Report(e);
            End();
        }

        /// <summary>
        /// Coroutines waiting for this one go on at once.
        /// </summary>
        private void End()
        {
            Ended = true;
            foreach (var waiter in _waiters.ToArray())
            {
                if (!waiter.Ended && waiter._wait == this && !waiter._owner.Destroyed)
                {
                    waiter.Run();
                }
            }
            _waiters.Clear();
        }
    }

    public sealed class WaitUntil
    {
        internal readonly Func<bool> Predicate;

        public WaitUntil(Func<bool> predicate)
        {
            Predicate = predicate;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float Seconds;

        public WaitForSeconds(float seconds)
        {
            Seconds = seconds;
        }
    }
}
