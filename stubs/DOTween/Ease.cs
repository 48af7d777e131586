// Stand-in for DOTween's Ease enum and its easing formulas (only the eases the game uses).
using System;

namespace DG.Tweening
{
    /// <summary>
    /// Only five eases exist in this stub, while DOTween's Ease has many more.
    /// </summary>
    public enum Ease
    {
        Linear,
        OutQuad,
        OutQuart,
        OutQuint,
        InBounce,
    }

    internal static class EaseManager
    {
        /// <summary>Eased progress for t in 0..1.</summary>
        public static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.OutQuad: return -t * (t - 2f);
                case Ease.OutQuart: return 1f - (float)Math.Pow(1f - t, 4);
                case Ease.OutQuint: return 1f - (float)Math.Pow(1f - t, 5);
                case Ease.InBounce: return 1f - OutBounce(1f - t);
                default: return t;
            }
        }

        static float OutBounce(float t)
        {
            if (t < 1f / 2.75f) return 7.5625f * t * t;
            if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
            if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
            t -= 2.625f / 2.75f;
            return 7.5625f * t * t + 0.984375f;
        }
    }
}
