// Stand-in for UniRx's query operators, over System.Reactive.
using System;
using UniRx.Triggers;
using UnityEngine;

namespace UniRx
{
    public static partial class Observable
    {
        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate)
            => System.Reactive.Linq.Observable.Where(source, predicate);

        /// <summary>Drops the first count values.</summary>
        public static IObservable<T> Skip<T>(this IObservable<T> source, int count)
            => System.Reactive.Linq.Observable.Skip(source, count);

        public static IObservable<T> DistinctUntilChanged<T>(this IObservable<T> source)
            => System.Reactive.Linq.Observable.DistinctUntilChanged(source);

        /// <summary>Passes values until other emits, then completes.</summary>
        public static IObservable<T> TakeUntil<T, TOther>(this IObservable<T> source, IObservable<TOther> other)
            => System.Reactive.Linq.Observable.TakeUntil(source, other);

        /// <summary>Passes values until the target's object is deactivated or destroyed, then completes.</summary>
        public static IObservable<T> TakeUntilDisable<T>(this IObservable<T> source, Component target)
            => source.TakeUntil(target.gameObject.OnDisableAsObservable());
    }
}
