// Stand-in for DOTween's TweenExtensions: controlling a tween; a null or ended tween is ignored, as DOTween does.
namespace DG.Tweening
{
    public static class TweenExtensions
    {
        /// <summary>Jumps to the end, firing OnComplete, and ends the tween.</summary>
        public static void Complete(this Tween t) => t?.CompleteNow();

        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active) return;
            if (complete) t.CompleteNow();
            t.KillNow();
        }

        /// <summary>False once the tween is killed, by Kill or by completing.</summary>
        public static bool IsActive(this Tween t) => t != null && t.active;

        /// <summary>False once the tween has ended, as DOTween kills a tween when it completes.</summary>
        public static bool IsComplete(this Tween t) => t != null && t.active && t.isComplete;

        /// <summary>Tweens play as soon as they are made, so this only returns the tween.</summary>
        public static T Play<T>(this T t) where T : Tween => t;
    }
}
