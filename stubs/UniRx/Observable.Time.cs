// Stand-in for UniRx's time-based factories and operators (Timer, NextFrame, ThrottleFirst, Buffer) on the frame clock.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UniRx
{
    public static partial class Observable
    {
        /// <summary>Emits 0 and completes once the scaled time of the frames after subscribing reaches dueTime.</summary>
        public static IObservable<long> Timer(TimeSpan dueTime)
        {
            return System.Reactive.Linq.Observable.Create<long>(observer =>
            {
                var frame = Time.frameCount;
                var elapsed = 0f;
                var due = (float)dueTime.TotalSeconds;
                return System.ObservableExtensions.Subscribe(EveryUpdate(), _ =>
                {
                    if (Time.frameCount <= frame) return;
                    elapsed += Time.deltaTime;
                    if (elapsed < due) return;
                    observer.OnNext(0L);
                    observer.OnCompleted();
                });
            });
        }

        /// <summary>Emits Unit and completes on the next frame.</summary>
        public static IObservable<Unit> NextFrame()
        {
            return System.Reactive.Linq.Observable.Create<Unit>(observer =>
            {
                var frame = Time.frameCount;
                return System.ObservableExtensions.Subscribe(EveryUpdate(), _ =>
                {
                    if (Time.frameCount <= frame) return;
                    observer.OnNext(Unit.Default);
                    observer.OnCompleted();
                });
            });
        }

        /// <summary>Passes a value, then drops values until dueTime of scaled time has passed in later frames.</summary>
        public static IObservable<T> ThrottleFirst<T>(this IObservable<T> source, TimeSpan dueTime)
        {
            return System.Reactive.Linq.Observable.Create<T>(observer =>
            {
                var due = (float)dueTime.TotalSeconds;
                var open = true;
                var lastFrame = 0;
                var lastTime = 0f;
                return System.ObservableExtensions.Subscribe(source, value =>
                {
                    if (!open && Time.frameCount > lastFrame && Time.time - lastTime >= due) open = true;
                    if (!open) return;
                    open = false;
                    lastFrame = Time.frameCount;
                    lastTime = Time.time;
                    observer.OnNext(value);
                }, observer.OnError, observer.OnCompleted);
            });
        }
    
        /// <summary>Emits the values gathered so far each time timeSpan of scaled time has passed in later frames.</summary>
        public static IObservable<IList<T>> Buffer<T>(this IObservable<T> source, TimeSpan timeSpan)
        {
            return System.Reactive.Linq.Observable.Create<IList<T>>(observer =>
            {
                var frame = Time.frameCount;
                var elapsed = 0f;
                var span = (float)timeSpan.TotalSeconds;
                var list = new List<T>();
                var clock = System.ObservableExtensions.Subscribe(EveryUpdate(), _ =>
                {
                    if (Time.frameCount <= frame) return;
                    elapsed += Time.deltaTime;
                    if (elapsed < span) return;
                    elapsed -= span;
                    var full = list;
                    list = new List<T>();
                    observer.OnNext(full);
                });
                var values = System.ObservableExtensions.Subscribe(source, v => list.Add(v), observer.OnError, () =>
                {
                    observer.OnNext(list);
                    observer.OnCompleted();
                });
                return System.Reactive.Disposables.Disposable.Create(() => { clock.Dispose(); values.Dispose(); });
            });
        }
    }
}
