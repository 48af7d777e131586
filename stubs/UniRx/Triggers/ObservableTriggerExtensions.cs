// Stand-in for UniRx.Triggers' extensions: an object's Unity messages as streams, through a trigger component on it.
using System;
using UnityEngine;

namespace UniRx.Triggers
{
    public static class ObservableTriggerExtensions
    {
        /// <summary>Emits each frame while the object is active.</summary>
        public static IObservable<Unit> UpdateAsObservable(this Component component)
            => GetOrAddComponent<ObservableUpdateTrigger>(component.gameObject).UpdateAsObservable();

        public static IObservable<Collider> OnTriggerEnterAsObservable(this Component component)
            => GetOrAddComponent<ObservableTriggerTrigger>(component.gameObject).OnTriggerEnterAsObservable();

        public static IObservable<Collider> OnTriggerExitAsObservable(this Component component)
            => GetOrAddComponent<ObservableTriggerTrigger>(component.gameObject).OnTriggerExitAsObservable();

        /// <summary>Emits each time the object is deactivated or destroyed.</summary>
        public static IObservable<Unit> OnDisableAsObservable(this GameObject gameObject)
            => GetOrAddComponent<ObservableEnableTrigger>(gameObject).OnDisableAsObservable();

        static T GetOrAddComponent<T>(GameObject gameObject) where T : Component
        {
            var component = gameObject.GetComponent<T>();
            return component != null ? component : gameObject.AddComponent<T>();
        }
    }
}
