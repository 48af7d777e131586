// Stand-in for Cysharp.Threading.Tasks.UniTask: an awaitable whose continuations, delays and waits run on the frame loop.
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

        /// <summary>Runs an async lambda without awaiting it.</summary>
        public static void Void(Func<UniTaskVoid> asyncAction) => asyncAction();

        /// <summary>Ends after the given time of the frame clock, scaled unless ignoreTimeScale.</summary>
        public static UniTask Delay(int millisecondsDelay, bool ignoreTimeScale = false, CancellationToken cancellationToken = default)
            => Delay(TimeSpan.FromMilliseconds(millisecondsDelay), ignoreTimeScale, cancellationToken);

        public static UniTask Delay(TimeSpan delayTimeSpan, bool ignoreTimeScale = false, CancellationToken cancellationToken = default)
        {
            float left = (float)delayTimeSpan.TotalSeconds;
            return Wait(Updates, () => (left -= ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime) <= 0, cancellationToken);
        }

        /// <summary>Gives the frame loop its turn: ends in the next frame's update.</summary>
        public static UniTask Yield() => NextFrame(default);

        /// <summary>Ends in the next frame's update.</summary>
        public static UniTask NextFrame(CancellationToken cancellationToken)
        {
            var frame = Time.frameCount;
            return Wait(Updates, () => Time.frameCount > frame, cancellationToken);
        }

        /// <summary>Ends at the end of a frame, after every LateUpdate.</summary>
        public static UniTask WaitForEndOfFrame(CancellationToken cancellationToken = default)
            => Wait(EndsOfFrame, () => true, cancellationToken);

        /// <summary>Ends in the first frame update in which the predicate holds.</summary>
        public static UniTask WaitUntil(Func<bool> predicate, CancellationToken cancellationToken = default)
            => Wait(Updates, predicate, cancellationToken);

        /// <summary>Pending waits: each is told once a frame and answers whether it is over.</summary>
        static readonly List<Func<bool>> Updates = new List<Func<bool>>(), EndsOfFrame = new List<Func<bool>>();

        static UniTask()
        {
            Engine.Updating += () => Tick(Updates);
            Engine.LateUpdating += () => Tick(EndsOfFrame);
            Engine.Resetting += () => { Updates.Clear(); EndsOfFrame.Clear(); };
        }

        static void Tick(List<Func<bool>> waits)
        {
            foreach (var wait in waits.ToArray())
                if (wait()) waits.Remove(wait);
        }

        /// <summary>Ends once over() answers true when a frame asks; a cancelled token ends it with OperationCanceledException.</summary>
        static UniTask Wait(List<Func<bool>> waits, Func<bool> over, CancellationToken cancellationToken)
        {
            var p = new UniTaskPromise();
            waits.Add(() =>
            {
                try
                {
                    if (cancellationToken.IsCancellationRequested) p.Complete(new OperationCanceledException(cancellationToken));
                    else if (over()) p.Complete();
                    else return false;
                }
                catch (Exception e) { p.Complete(e); }
                return true;
            });
            return new UniTask(p);
        }

        /// <summary>An already cancelled task.</summary>
        internal static UniTask FromCanceled(CancellationToken cancellationToken)
        {
            var p = new UniTaskPromise();
            p.Complete(new OperationCanceledException(cancellationToken));
            return new UniTask(p);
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
