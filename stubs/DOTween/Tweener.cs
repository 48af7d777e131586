// Stand-in for DOTween's Tweener: tweens one value from its value at start to an end value.
using System;

namespace DG.Tweening
{
    public class Tweener : Tween
    {
        readonly Action startup, finish;
        readonly Action<float> apply;

        /// <param name="startup">reads the start value</param>
        /// <param name="apply">sets the value at eased progress</param>
        /// <param name="finish">sets the end value exactly</param>
        internal Tweener(float duration, Action startup, Action<float> apply, Action finish) : base(duration)
        {
            this.startup = startup;
            this.apply = apply;
            this.finish = finish;
        }

        protected override void Startup() => startup();
        protected override void Apply(float eased) => apply(eased);
        protected override void Finish() => finish();
    }
}
