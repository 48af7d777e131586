// Stand-in for UniTask's UniTaskExtensions: a continuation after a task, and a task as a coroutine.
using System;
using System.Collections;

namespace Cysharp.Threading.Tasks
{
    public static class UniTaskExtensions
    {
        public static async UniTask ContinueWith(this UniTask task, Action continuationFunction)
        {
            await task;
            continuationFunction();
        }

        /// <summary>Yields each frame until the task ends; its exception goes to the handler, or is thrown without one.</summary>
        public static IEnumerator ToCoroutine(this UniTask task, Action<Exception> exceptionHandler = null)
        {
            var awaiter = task.GetAwaiter();
            while (!awaiter.IsCompleted) yield return null;
            try { awaiter.GetResult(); }
            catch (Exception e) when (exceptionHandler != null) { exceptionHandler(e); }
        }

        /// <summary>Runs without being awaited; only an exception reaches the handler.</summary>
        public static void Forget(this UniTask task, Action<Exception> exceptionHandler, bool handleExceptionOnMainThread = true)
        {
            Run(task, exceptionHandler);
        }

        static async void Run(UniTask task, Action<Exception> exceptionHandler)
        {
            try { await task; }
            catch (Exception e) { exceptionHandler?.Invoke(e); }
        }
    }
}
