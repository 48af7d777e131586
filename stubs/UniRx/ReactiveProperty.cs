// Stand-in for UniRx's ReactiveProperty<T>: a value that tells its subscribers the current value, then each change.
using System;
using System.Collections.Generic;

namespace UniRx
{
    public interface IReadOnlyReactiveProperty<T> : IObservable<T> { }

    public class ReactiveProperty<T> : IReadOnlyReactiveProperty<T>, IDisposable
    {
        readonly System.Reactive.Subjects.Subject<T> changed = new System.Reactive.Subjects.Subject<T>();
        T value;
        bool disposed;

        public ReactiveProperty() { }

        public ReactiveProperty(T initialValue) { value = initialValue; }

        /// <summary>Setting an equal value notifies no one.</summary>
        public T Value
        {
            get => value;
            set
            {
                if (EqualityComparer<T>.Default.Equals(this.value, value)) return;
                this.value = value;
                changed.OnNext(value);
            }
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            if (disposed)
            {
                observer.OnCompleted();
                return System.Reactive.Disposables.Disposable.Empty;
            }
            observer.OnNext(value);
            return changed.Subscribe(observer);
        }

        /// <summary>Completes the subscribers; later subscribers are completed at once.</summary>
        public void Dispose()
        {
            if (disposed) return;
            disposed = true;
            changed.OnCompleted();
        }
    }
}
