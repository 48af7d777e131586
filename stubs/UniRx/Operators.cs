// Stand-in for UniRx's query operators, over System.Reactive.
using System;

namespace UniRx
{
    public static partial class Observable
    {
        public static IObservable<T> Where<T>(this IObservable<T> source, Func<T, bool> predicate)
            => System.Reactive.Linq.Observable.Where(source, predicate);
    }
}
