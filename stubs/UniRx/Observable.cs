// Stand-in for UniRx's Observable factories: frame-clock streams over System.Reactive.
using System;
using System.Reactive.Subjects;
using UnityEngine.StandIn;

namespace UniRx
{
    public static partial class Observable
    {
        static Subject<long> everyUpdate = new Subject<long>(), everyLateUpdate = new Subject<long>();
        /// <summary>
        /// Counts are shared, so a late subscriber's first value isn't 0, unlike UniRx, which
        /// counts from 0 per subscription.
        /// </summary>
        static long updateCount, lateUpdateCount;

        static Observable()
        {
            Engine.Updating += () => everyUpdate.OnNext(updateCount++);
            Engine.LateUpdating += () => everyLateUpdate.OnNext(lateUpdateCount++);
            Engine.Resetting += () =>
            {
                everyUpdate = new Subject<long>(); everyLateUpdate = new Subject<long>();
                updateCount = lateUpdateCount = 0;
            };
        }

        public static IObservable<long> EveryUpdate() => System.Reactive.Linq.Observable.Defer(() => everyUpdate);

        public static IObservable<long> EveryLateUpdate() => System.Reactive.Linq.Observable.Defer(() => everyLateUpdate);
    }
}
