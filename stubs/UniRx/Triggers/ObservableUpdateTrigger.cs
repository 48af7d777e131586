// Stand-in for UniRx.Triggers' ObservableUpdateTrigger: the Update message as a stream.
using System;

namespace UniRx.Triggers
{
    public class ObservableUpdateTrigger : ObservableTriggerBase
    {
        Subject<Unit> update;

        void Update() => update?.OnNext(Unit.Default);

        public IObservable<Unit> UpdateAsObservable() => update ?? (update = new Subject<Unit>());

        protected override void RaiseOnCompletedOnDestroy() => update?.OnCompleted();
    }
}
