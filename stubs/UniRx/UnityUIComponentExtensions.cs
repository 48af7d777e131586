// Stand-in for UniRx's UnityUIComponentExtensions: UI events as streams.
using System;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UniRx
{
    public static class UnityUIComponentExtensions
    {
        public static IObservable<Unit> OnClickAsObservable(this Button button)
        {
            return System.Reactive.Linq.Observable.Create<Unit>(observer =>
            {
                UnityAction call = () => observer.OnNext(Unit.Default);
                button.onClick.AddListener(call);
                return System.Reactive.Disposables.Disposable.Create(() => button.onClick.RemoveListener(call));
            });
        }

        /// <summary>Emits the current value on subscribe, then each change.</summary>
        public static IObservable<bool> OnValueChangedAsObservable(this Toggle toggle)
        {
            return System.Reactive.Linq.Observable.Create<bool>(observer =>
            {
                observer.OnNext(toggle.isOn);
                UnityAction<bool> call = observer.OnNext;
                toggle.onValueChanged.AddListener(call);
                return System.Reactive.Disposables.Disposable.Create(() => toggle.onValueChanged.RemoveListener(call));
            });
        }
    }
}
