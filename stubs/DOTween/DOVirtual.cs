// Stand-in for DOTween's DOVirtual: tweens of a value that only a callback sees.
namespace DG.Tweening
{
    public static class DOVirtual
    {
        public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
        {
            var value = from;
            return DOTween.To(() => value, x => { value = x; onVirtualUpdate(x); }, to, duration);
        }

        /// <summary>Calls back once the delay has passed (on the frame clock).</summary>
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            var value = 0f;
            return DOTween.To(() => value, x => value = x, 1f, delay).OnComplete(callback);
        }
    }
}
