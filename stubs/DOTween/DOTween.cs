// Stand-in for DOTween's static DOTween class: the generic To tween, sequences and killing by target.
using System;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
            => new TweenerCore<float>(duration, getter, setter, () => endValue, TweenPlugins.Floats);

        public static Sequence Sequence() => new Sequence();

        /// <summary>Kills the running tweens whose target is the given object (completing them first if asked); returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            var tweens = Tween.Of(targetOrId);
            foreach (var t in tweens) t.Kill(complete);
            return tweens.Count;
        }
    }
}
