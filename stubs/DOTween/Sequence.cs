// Stand-in for DOTween's Sequence: tweens played one after another on the sequence's own timeline.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
    public sealed class Sequence : Tween
    {
        readonly List<(Tween tween, float at)> sequenced = new List<(Tween, float)>();

        internal Sequence() : base(0)
        {
            easeType = Ease.Linear; // a sequence's default ease
        }

        /// <summary>Plays the tween from the given time of the sequence; its own delay becomes an interval before it.</summary>
        internal void Insert(Tween t, float at)
        {
            t.Nest();
            at += t.delay;
            t.delay = 0;
            t.isSpeedBased = false;
            sequenced.Add((t, at));
            duration = Math.Max(duration, at + t.duration);
        }

        internal override void Startup() { }

        internal override void Apply(float eased) => PlayTo(eased * duration);

        internal override void Finish() => PlayTo(float.PositiveInfinity);

        /// <summary>Each tween that the position has reached plays to it; the ones it has passed complete.</summary>
        void PlayTo(float position)
        {
            foreach (var (t, at) in sequenced.ToArray())
                if (position >= at && t.active && !t.isComplete) t.Goto(position - at);
        }

        internal override void KillNow()
        {
            base.KillNow();
            foreach (var (t, _) in sequenced) t.KillNow();
        }

        internal override void Rewind(bool includeDelay)
        {
            for (int i = sequenced.Count - 1; i >= 0; i--) sequenced[i].tween.Rewind(true);
            base.Rewind(includeDelay);
        }
    }
}
