// Stand-in for Cysharp.Threading.Tasks.UniTask: an awaitable whose continuations and delays run on the frame loop.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine;
using UnityEngine.StandIn;

namespace Cysharp.Threading.Tasks
{
    [AsyncMethodBuilder(typeof(AsyncUniTaskMethodBuilder))]
    public readonly struct UniTask
    {
        readonly UniTaskPromise promise;

        internal UniTask(UniTaskPromise promise) { this.promise = promise; }

        public static UniTask CompletedTask => default;

        public Awaiter GetAwaiter() => new Awaiter(promise);

        /// <summary>Runs without being awaited; an exception is logged.</summary>
        public void Forget()
        {
            var p = promise;
            p?.Then(() => { if (p.Error != null && !(p.Error is OperationCanceledException)) Debug.LogException(p.Error); });
        }

        /// <summary>Ends after the given time of the frame clock, scaled unless ignoreTimeScale.</summary>
        public static UniTask Delay(int millisecondsDelay, bool ignoreTimeScale = false, CancellationToken cancellationToken = default)
            => Delay(TimeSpan.FromMilliseconds(millisecondsDelay), ignoreTimeScale, cancellationToken);

        public static UniTask Delay(TimeSpan delayTimeSpan, bool ignoreTimeScale = false, CancellationToken cancellationToken = default)
        {
            var p = new UniTaskPromise();
            float left = (float)delayTimeSpan.TotalSeconds;
            Delays.Add(() =>
            {
                left -= ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
                if (!cancellationToken.IsCancellationRequested && left > 0) return false;
                p.Complete(cancellationToken.IsCancellationRequested ? new OperationCanceledException(cancellationToken) : null);
                return true;
            });
            return new UniTask(p);
        }

        /// <summary>Pending delays: each is told once a frame and answers whether it is over.</summary>
        static readonly List<Func<bool>> Delays = new List<Func<bool>>();

        static UniTask()
        {
            Engine.Updating += () => Delays.RemoveAll(tick => tick());
            Engine.Resetting += Delays.Clear;
        }

        public readonly struct Awaiter : ICriticalNotifyCompletion
        {
            readonly UniTaskPromise promise;

            internal Awaiter(UniTaskPromise promise) { this.promise = promise; }

            public bool IsCompleted => promise == null || promise.IsCompleted;

            public void GetResult()
            {
                if (promise?.Error != null) throw promise.Error;
            }

            public void OnCompleted(Action continuation) => promise.Then(continuation);

            public void UnsafeOnCompleted(Action continuation) => promise.Then(continuation);
        }
    }

    /// <summary>The shared state behind a UniTask: done or not, its error, who waits.</summary>
    internal sealed class UniTaskPromise
    {
        List<Action> waiting = new List<Action>();
        public bool IsCompleted { get; private set; }
        public Exception Error { get; private set; }

        public void Complete(Exception error = null)
        {
            IsCompleted = true;
            Error = error;
            foreach (var action in waiting) Engine.Post(action);
            waiting = null;
        }

        public void Then(Action continuation)
        {
            if (IsCompleted) Engine.Post(continuation);
            else waiting.Add(continuation);
        }
    }

    public struct AsyncUniTaskMethodBuilder
    {
        UniTaskPromise promise;

        public static AsyncUniTaskMethodBuilder Create() => new AsyncUniTaskMethodBuilder { promise = new UniTaskPromise() };

        public UniTask Task => new UniTask(promise);

        public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine => stateMachine.MoveNext();

        public void SetStateMachine(IAsyncStateMachine stateMachine) { }

        public void SetResult() => promise.Complete();

        public void SetException(Exception exception) => promise.Complete(exception);

        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion where TStateMachine : IAsyncStateMachine
        {
            IAsyncStateMachine boxed = stateMachine;
            awaiter.OnCompleted(boxed.MoveNext);
        }

        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : ICriticalNotifyCompletion where TStateMachine : IAsyncStateMachine
        {
            IAsyncStateMachine boxed = stateMachine;
            awaiter.UnsafeOnCompleted(boxed.MoveNext);
        }
    }
}
