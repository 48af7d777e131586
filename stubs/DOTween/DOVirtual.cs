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
    }
}
