// Stand-in for UniRx.Toolkit's ObjectPool<T>: reuses returned components before creating new ones.
using System.Collections.Generic;
using UnityEngine;

namespace UniRx.Toolkit
{
    public abstract class ObjectPool<T> where T : Component
    {
        readonly Queue<T> idle = new Queue<T>();

        /// <summary>Makes a new instance when no returned one is left.</summary>
        protected abstract T CreateInstance();

        protected virtual void OnBeforeRent(T instance) => instance.gameObject.SetActive(true);

        protected virtual void OnBeforeReturn(T instance) => instance.gameObject.SetActive(false);

        public T Rent()
        {
            var instance = idle.Count > 0 ? idle.Dequeue() : CreateInstance();
            OnBeforeRent(instance);
            return instance;
        }

        public void Return(T instance)
        {
            if (instance == null) throw new System.ArgumentNullException(nameof(instance));
            OnBeforeReturn(instance);
            idle.Enqueue(instance);
        }
    }
}
