/*
 * Starts several coroutines on one MonoBehaviour and returns one enumerator that ends only after
 * every one of them has finished, counting completions through a wrapper callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace system
{
    public class CoroutineHelper
    {
        private readonly MonoBehaviour _owner;
        private readonly Action<IEnumerator> _startAction;
        private readonly List<Coroutine> _coroutines = new List<Coroutine>();

        public CoroutineHelper(MonoBehaviour owner)
        {
            _owner = owner;
            _startAction = e => _coroutines.Add(owner.StartCoroutine(e));
        }

        private IEnumerator Wrap(IEnumerator src, Action handler)
        {
            yield return src;
            handler();
        }

        public IEnumerator Parallel(params IEnumerator[] actions)
        {
            var count = actions.Length;
            foreach (var a in actions)
            {
                _startAction(Wrap(a, () =>
                {
                    count--;
                }));
            }

            // With an empty array the count starts at zero, so the wait ends at once.
            yield return new WaitUntil(() => count == 0);
        }
    }
}
