// Stand-in for UniRx's ReactiveCommand<T>: a command whose executions are a stream (always executable here).
using System;

namespace UniRx
{
    public class ReactiveCommand<T> : IObservable<T>
    {
        readonly System.Reactive.Subjects.Subject<T> trigger = new System.Reactive.Subjects.Subject<T>();

        /// <summary>Tells the subscribers; true as the command can always execute.</summary>
        public bool Execute(T parameter)
        {
            trigger.OnNext(parameter);
            return true;
        }

        public IDisposable Subscribe(IObserver<T> observer) => trigger.Subscribe(observer);
    }
}
