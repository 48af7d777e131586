// Stand-in for UniTask's EnumeratorAsyncExtensions: a coroutine as a task, awaited directly or run by a MonoBehaviour.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.StandIn;

namespace Cysharp.Threading.Tasks
{
    public static class EnumeratorAsyncExtensions
    {
        /// <summary>Awaiting a coroutine runs it on the frame loop, owned by no object.</summary>
        public static UniTask.Awaiter GetAwaiter<T>(this T enumerator) where T : IEnumerator
        {
            var p = new UniTaskPromise();
            Coroutines.Start(null, Run(enumerator, p));
            return new UniTask(p).GetAwaiter();
        }

        /// <summary>Starts the coroutine on the runner; the task ends when it does, or with its exception.</summary>
        public static UniTask ToUniTask(this IEnumerator enumerator, MonoBehaviour coroutineRunner)
        {
            var p = new UniTaskPromise();
            coroutineRunner.StartCoroutine(Run(enumerator, p));
            return new UniTask(p);
        }

        static IEnumerator Run(IEnumerator enumerator, UniTaskPromise p)
        {
            while (true)
            {
                object current;
                try
                {
                    if (!enumerator.MoveNext()) break;
                    current = enumerator.Current;
                }
                catch (Exception e)
                {
                    p.Complete(e);
                    yield break;
                }
                yield return current;
            }
            p.Complete();
        }
    }
}
