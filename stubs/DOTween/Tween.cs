// Stand-in for DOTween's Tween: a running tween advanced each frame on the simulated clock.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

namespace DG.Tweening
{
    public abstract class Tween
    {
        static readonly List<Tween> running = new List<Tween>();

        internal Ease easeType = Ease.OutQuad; // DOTween's default ease
        internal TweenCallback onComplete, onUpdate, onStart;
        internal object target;
        internal GameObject link;
        internal float duration, delay;
        internal bool isRelative, isSpeedBased, isIndependentUpdate, isSequenced;
        internal bool started, isComplete, active = true;
        /// <summary>Raised once when the tween ends, completed or killed (what an await waits for).</summary>
        internal event Action Killed;
        float elapsed, elapsedDelay;

        static Tween()
        {
            Engine.Updating += () =>
            {
                foreach (var t in running.ToArray())
                    if (t.active && !t.isSequenced) t.Update(t.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime);
            };
            Engine.Resetting += running.Clear;
        }

        internal Tween(float duration)
        {
            this.duration = duration;
            running.Add(this);
        }

        /// <summary>Called the first time the tween plays, after its delay: read the start value.</summary>
        internal abstract void Startup();
        /// <summary>Sets the value at eased progress (0 = start, 1 = end).</summary>
        internal abstract void Apply(float eased);
        /// <summary>Sets the end value exactly.</summary>
        internal abstract void Finish();

        void Update(float dt)
        {
            // DOTween's safe mode: a tween whose target or linked object is destroyed dies quietly
            if ((target is UnityEngine.Object o && !o) || (!ReferenceEquals(link, null) && !link)) { KillNow(); return; }
            if (elapsedDelay < delay)
            {
                elapsedDelay += dt;
                if (elapsedDelay < delay) return;
                dt = elapsedDelay - delay;
            }
            Goto(elapsed + dt);
            if (isComplete) KillNow();
        }

        /// <summary>Plays the tween to the position (seconds from its start); the end fires OnComplete once.</summary>
        internal void Goto(float position)
        {
            if (!started)
            {
                started = true;
                Startup();
                onStart?.Invoke();
                if (!active) return;
            }
            if (position < duration)
            {
                elapsed = position;
                Apply(EaseManager.Evaluate(easeType, position / duration));
                onUpdate?.Invoke();
                return;
            }
            if (isComplete) return;
            elapsed = duration;
            Finish();
            onUpdate?.Invoke();
            isComplete = true;
            onComplete?.Invoke();
        }

        internal void CompleteNow()
        {
            if (!active) return;
            Goto(float.PositiveInfinity);
            if (!isSequenced) KillNow();
        }

        internal virtual void KillNow()
        {
            if (!active) return;
            active = false;
            running.Remove(this);
            var killed = Killed;
            Killed = null;
            killed?.Invoke();
        }

        /// <summary>Back to the start, to play again (the value is put back by the tweener).</summary>
        internal virtual void Rewind(bool includeDelay)
        {
            elapsed = 0;
            isComplete = false;
            if (includeDelay) elapsedDelay = 0;
        }

        /// <summary>Takes the tween off the frame loop: its sequence plays it.</summary>
        internal void Nest()
        {
            isSequenced = true;
            running.Remove(this);
        }

        /// <summary>The running tweens of a target (DOTween.Kill, DOKill, DORestart).</summary>
        internal static List<Tween> Of(object target)
            => running.FindAll(t => t.active && !t.isSequenced && ReferenceEquals(t.target, target));
    }
}
