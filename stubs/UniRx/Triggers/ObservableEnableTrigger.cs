// Stand-in for UniRx.Triggers' ObservableEnableTrigger: the OnDisable message as a stream.
using System;

namespace UniRx.Triggers
{
    public class ObservableEnableTrigger : ObservableTriggerBase
    {
        Subject<Unit> onDisable;

        void OnDisable() => onDisable?.OnNext(Unit.Default);

        public IObservable<Unit> OnDisableAsObservable() => onDisable ?? (onDisable = new Subject<Unit>());

        protected override void RaiseOnCompletedOnDestroy() => onDisable?.OnCompleted();
    }
}
