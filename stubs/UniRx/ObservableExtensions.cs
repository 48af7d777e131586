// Stand-in for UniRx's Subscribe, SubscribeWithState and AddTo extensions.
using System;
using UnityEngine;

namespace UniRx
{
    public static class ObservableExtensions
    {
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
            => System.ObservableExtensions.Subscribe(source, onNext);

        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext, Action onCompleted)
            => System.ObservableExtensions.Subscribe(source, onNext, onCompleted);

        /// <summary>Subscribes with a state handed to each call, so the handler need not capture it.</summary>
        public static IDisposable SubscribeWithState<T, TState>(this IObservable<T> source, TState state, Action<T, TState> onNext)
            => System.ObservableExtensions.Subscribe(source, x => onNext(x, state));

        /// <summary>Disposes the subscription when the object is destroyed.</summary>
        public static T AddTo<T>(this T disposable, GameObject gameObject) where T : IDisposable
        {
            if (!gameObject) { disposable.Dispose(); return disposable; }
            gameObject.Destroyed += disposable.Dispose;
            return disposable;
        }

        public static T AddTo<T>(this T disposable, Component component) where T : IDisposable => disposable.AddTo(component.gameObject);
    }
}
