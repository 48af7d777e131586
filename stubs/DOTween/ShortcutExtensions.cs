// Stand-in for DOTween's ShortcutExtensions: tweens of a Transform, and killing or restarting a component's tweens.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        /// <summary>
        /// Unlike DOTween, the move shortcuts here take no snapping argument.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
            => To(target, () => target.position, v => target.position = v, endValue, duration, TweenPlugins.Vectors);

        public static Tweener DOMoveX(this Transform target, float endValue, float duration)
            => To(target, () => target.position.x, x => { var p = target.position; p.x = x; target.position = p; }, endValue, duration, TweenPlugins.Floats);

        public static Tweener DOMoveY(this Transform target, float endValue, float duration)
            => To(target, () => target.position.y, y => { var p = target.position; p.y = y; target.position = p; }, endValue, duration, TweenPlugins.Floats);

        public static Tweener DOMoveZ(this Transform target, float endValue, float duration)
            => To(target, () => target.position.z, z => { var p = target.position; p.z = z; target.position = p; }, endValue, duration, TweenPlugins.Floats);

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
            => To(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, TweenPlugins.Vectors);

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
            => To(target, () => target.localPosition.x, x => { var p = target.localPosition; p.x = x; target.localPosition = p; }, endValue, duration, TweenPlugins.Floats);

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
            => To(target, () => target.localPosition.y, y => { var p = target.localPosition; p.y = y; target.localPosition = p; }, endValue, duration, TweenPlugins.Floats);

        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration)
            => To(target, () => target.localPosition.z, z => { var p = target.localPosition; p.z = z; target.localPosition = p; }, endValue, duration, TweenPlugins.Floats);

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
            => To(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration, TweenPlugins.Euler(mode));

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
            => To(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration, TweenPlugins.Euler(mode));

        public static Tweener DORotateQuaternion(this Transform target, Quaternion endValue, float duration)
            => To(target, () => target.rotation, q => target.rotation = q, endValue, duration, TweenPlugins.Rotations);

        /// <summary>Turns to face the point, as seen from where the tween starts.</summary>
        public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration)
        {
            Func<Quaternion> end = () =>
            {
                var dir = towards - target.position;
                return dir == Vector3.zero ? target.rotation : Quaternion.LookRotation(dir);
            };
            return new TweenerCore<Quaternion>(duration, () => target.rotation, q => target.rotation = q, end, TweenPlugins.Rotations) { target = target };
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
            => To(target, () => target.localScale, v => target.localScale = v, endValue, duration, TweenPlugins.Vectors);

        /// <summary>Moves to the end position in numJumps hops of jumpPower height.</summary>
        public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            var jump = new TweenerCore<Vector3>(duration, () => target.position, v => target.position = v, () => endValue,
                TweenPlugins.Jump(jumpPower, Math.Max(1, numJumps))) { target = target, easeType = Ease.Linear };
            var s = DOTween.Sequence().Append(jump);
            s.target = target;
            s.easeType = Ease.OutQuad;
            return s;
        }

        public static int DOKill(this Component target, bool complete = false) => DOTween.Kill(target, complete);

        /// <summary>Puts the component's running tweens back to their start and plays them again.</summary>
        public static int DORestart(this Component target, bool includeDelay = true)
        {
            var tweens = Tween.Of(target);
            foreach (var t in tweens) t.Rewind(includeDelay);
            return tweens.Count;
        }

        static Tweener To<T>(Transform target, Func<T> getter, Action<T> setter, T endValue, float duration, TweenPlugin<T> plugin)
            => new TweenerCore<T>(duration, getter, setter, () => endValue, plugin) { target = target };
    }
}
