// Stand-in for UniRx.Triggers' ObservableTriggerTrigger: the OnTriggerEnter message as a stream.
using System;
using UnityEngine;

namespace UniRx.Triggers
{
    public class ObservableTriggerTrigger : ObservableTriggerBase
    {
        Subject<Collider> onTriggerEnter;

        void OnTriggerEnter(Collider other) => onTriggerEnter?.OnNext(other);

        public IObservable<Collider> OnTriggerEnterAsObservable() => onTriggerEnter ?? (onTriggerEnter = new Subject<Collider>());

        protected override void RaiseOnCompletedOnDestroy() => onTriggerEnter?.OnCompleted();
    }
}
