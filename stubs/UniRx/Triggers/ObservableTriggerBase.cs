// Stand-in for UniRx.Triggers' ObservableTriggerBase: a trigger component's streams complete when it is destroyed.
using UnityEngine;

namespace UniRx.Triggers
{
    public abstract class ObservableTriggerBase : MonoBehaviour
    {
        void OnDestroy() => RaiseOnCompletedOnDestroy();

        protected abstract void RaiseOnCompletedOnDestroy();
    }
}
