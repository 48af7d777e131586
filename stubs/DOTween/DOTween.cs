// Stand-in for DOTween's static DOTween class: the generic To tween.
using System;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            float from = 0f;
            return new Tweener(duration,
                () => from = getter(),
                e => setter(from + (endValue - from) * e),
                () => setter(endValue));
        }
    }
}
