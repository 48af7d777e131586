// Stand-in for UniRx's creation factories: Return (one value) and FromEvent (a .NET event).
using System;

namespace UniRx
{
    public static partial class Observable
    {
        /// <summary>Emits the value and completes, at once on subscribe.</summary>
        public static IObservable<T> Return<T>(T value) => System.Reactive.Linq.Observable.Return(value);

        /// <summary>Adds a handler on subscribe and removes it on dispose.</summary>
        public static IObservable<T> FromEvent<T>(Action<Action<T>> addHandler, Action<Action<T>> removeHandler)
            => System.Reactive.Linq.Observable.FromEvent(addHandler, removeHandler);
    }
}
