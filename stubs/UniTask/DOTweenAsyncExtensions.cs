// Stand-in for UniTask's DOTween support: awaiting a tween until it completes or is killed.
using System;
using System.Threading;
using DG.Tweening;

namespace Cysharp.Threading.Tasks
{
    public static class DOTweenAsyncExtensions
    {
        public static UniTask.Awaiter GetAwaiter(this Tween tween) => tween.ToUniTask().GetAwaiter();

        /// <summary>
        /// Ends when the tween completes or is killed. Cancelling kills the tween and ends the task
        /// (an already cancelled token ends it with OperationCanceledException).
        /// </summary>
        public static UniTask ToUniTask(this Tween tween, CancellationToken cancellationToken = default)
        {
            if (tween == null) throw new ArgumentNullException(nameof(tween));
            if (cancellationToken.IsCancellationRequested)
            {
                tween.Kill();
                return UniTask.FromCanceled(cancellationToken);
            }
            if (!tween.active) return UniTask.CompletedTask;
            var p = new UniTaskPromise();
            var registration = cancellationToken.Register(() => tween.Kill());
            tween.Killed += () =>
            {
                registration.Dispose();
                p.Complete();
            };
            return new UniTask(p);
        }
    }
}
