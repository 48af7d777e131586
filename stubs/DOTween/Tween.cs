// Stand-in for DOTween's Tween: a running tween advanced each frame on the simulated clock.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

namespace DG.Tweening
{
    public abstract class Tween
    {
        static readonly List<Tween> running = new List<Tween>();

        internal Ease easeType = Ease.OutQuad; // DOTween's default ease
        internal TweenCallback onComplete;
        readonly float duration;
        float elapsed;
        bool started;

        static Tween()
        {
            Engine.Updating += () =>
            {
                foreach (var t in running.ToArray())
                    if (running.Contains(t)) t.Advance(Time.deltaTime);
            };
            Engine.Resetting += running.Clear;
        }

        protected Tween(float duration)
        {
            this.duration = duration;
            running.Add(this);
        }

        /// <summary>Called on the first frame the tween plays: read the start value.</summary>
        protected abstract void Startup();
        /// <summary>Sets the value at eased progress (0 = start, 1 = end).</summary>
        protected abstract void Apply(float eased);
        /// <summary>Sets the end value exactly.</summary>
        protected abstract void Finish();

        public void Kill() => running.Remove(this);

        void Advance(float dt)
        {
            if (!started) { started = true; Startup(); }
            elapsed += dt;
            if (elapsed < duration)
            {
                Apply(EaseManager.Evaluate(easeType, elapsed / duration));
                return;
            }
            running.Remove(this);
            Finish();
            onComplete?.Invoke();
        }
    }
}
