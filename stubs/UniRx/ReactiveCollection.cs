// Stand-in for UniRx's ReactiveCollection<T>: a collection that tells subscribers what is added.
using System;
using System.Collections.ObjectModel;

namespace UniRx
{
    public struct CollectionAddEvent<T>
    {
        public int Index { get; }
        public T Value { get; }

        public CollectionAddEvent(int index, T value)
        {
            Index = index;
            Value = value;
        }
    }

    public class ReactiveCollection<T> : Collection<T>
    {
        readonly System.Reactive.Subjects.Subject<CollectionAddEvent<T>> collectionAdd = new System.Reactive.Subjects.Subject<CollectionAddEvent<T>>();

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            collectionAdd.OnNext(new CollectionAddEvent<T>(index, item));
        }

        /// <summary>Each item added from now on.</summary>
        public IObservable<CollectionAddEvent<T>> ObserveAdd() => collectionAdd;
    }
}
