// Stand-in for UniRx.Triggers' ObservableTriggerTrigger: the OnTriggerEnter and OnTriggerExit messages as streams.
using System;
using UnityEngine;

namespace UniRx.Triggers
{
    /// <summary>
    /// No OnTriggerStay stream here, unlike UniRx.
    /// </summary>
    public class ObservableTriggerTrigger : ObservableTriggerBase
    {
        Subject<Collider> onTriggerEnter;
        Subject<Collider> onTriggerExit;

        void OnTriggerEnter(Collider other) => onTriggerEnter?.OnNext(other);

        public IObservable<Collider> OnTriggerEnterAsObservable() => onTriggerEnter ?? (onTriggerEnter = new Subject<Collider>());

        void OnTriggerExit(Collider other) => onTriggerExit?.OnNext(other);

        public IObservable<Collider> OnTriggerExitAsObservable() => onTriggerExit ?? (onTriggerExit = new Subject<Collider>());

        protected override void RaiseOnCompletedOnDestroy()
        {
            onTriggerEnter?.OnCompleted();
            onTriggerExit?.OnCompleted();
        }
    }
}
