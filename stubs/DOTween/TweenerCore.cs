// Stand-in for DOTween's TweenerCore and plugins: tweens a value of type T from its value at start to an end value.
using System;
using UnityEngine;

namespace DG.Tweening
{
    internal sealed class TweenerCore<T> : Tweener
    {
        readonly Func<T> getter, endValue;
        readonly Action<T> setter;
        readonly TweenPlugin<T> plugin;
        T from, to;

        /// <param name="endValue">read at startup, as DOLookAt needs</param>
        internal TweenerCore(float duration, Func<T> getter, Action<T> setter, Func<T> endValue, TweenPlugin<T> plugin) : base(duration)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.plugin = plugin;
        }

        internal override void Startup()
        {
            from = getter();
            to = endValue();
            if (isRelative) to = plugin.Relative(from, to);
            if (plugin.Resolve != null) to = plugin.Resolve(from, to, isRelative);
            // speed based: the duration given was units (or degrees) per second
            if (isSpeedBased) duration = duration > 0 ? plugin.Distance(from, to) / duration : 0;
        }

        internal override void Apply(float eased) => setter(plugin.Evaluate(from, to, eased));

        internal override void Finish() => setter(to);

        internal override void Rewind(bool includeDelay)
        {
            if (started) setter(from);
            base.Rewind(includeDelay);
        }
    }

    /// <summary>How a value type is added, interpolated and measured.</summary>
    internal sealed class TweenPlugin<T>
    {
        /// <summary>Start and a relative end give the end.</summary>
        public Func<T, T, T> Relative;
        /// <summary>Start, end and eased progress give the value.</summary>
        public Func<T, T, float, T> Evaluate;
        /// <summary>Start and end give the units a speed-based tween covers.</summary>
        public Func<T, T, float> Distance;
        /// <summary>Optional: start, end and whether it is relative give the end actually tweened to.</summary>
        public Func<T, T, bool, T> Resolve;
    }

    internal static class TweenPlugins
    {
        public static readonly TweenPlugin<float> Floats = new TweenPlugin<float>
        {
            Relative = (s, e) => s + e,
            Evaluate = (s, e, t) => s + (e - s) * t,
            Distance = (s, e) => Math.Abs(e - s),
        };

        public static readonly TweenPlugin<Vector3> Vectors = new TweenPlugin<Vector3>
        {
            Relative = (s, e) => s + e,
            Evaluate = Vector3.LerpUnclamped,
            Distance = (s, e) => (e - s).magnitude,
        };

        public static readonly TweenPlugin<Quaternion> Rotations = new TweenPlugin<Quaternion>
        {
            Relative = (s, e) => s * e,
            Evaluate = Quaternion.SlerpUnclamped,
            Distance = Quaternion.Angle,
        };

        /// <summary>Euler angles: Fast takes the shortest way to an absolute end, FastBeyond360 and relative ones turn the full amount.</summary>
        public static TweenPlugin<Vector3> Euler(RotateMode mode) => new TweenPlugin<Vector3>
        {
            Relative = Vectors.Relative,
            Evaluate = Vectors.Evaluate,
            Distance = Vectors.Distance,
            Resolve = (s, e, relative) => mode != RotateMode.Fast || relative ? e : s + Shortest(Wrap360(e) - s),
        };

        /// <summary>Moves straight to the end while hopping numJumps times jumpPower high (DOJump).</summary>
        public static TweenPlugin<Vector3> Jump(float jumpPower, int numJumps) => new TweenPlugin<Vector3>
        {
            Relative = Vectors.Relative,
            Evaluate = (s, e, t) => Vector3.LerpUnclamped(s, e, t) + Vector3.up * (jumpPower * Hop(t, numJumps)),
            Distance = Vectors.Distance,
        };

        static Vector3 Wrap360(Vector3 v) => new Vector3(v.x > 360 ? v.x % 360 : v.x, v.y > 360 ? v.y % 360 : v.y, v.z > 360 ? v.z % 360 : v.z);

        static Vector3 Shortest(Vector3 change) => new Vector3(Shortest(change.x), Shortest(change.y), Shortest(change.z));

        static float Shortest(float a)
        {
            var abs = Math.Abs(a);
            return abs <= 180 ? a : a > 0 ? -(360 - abs) : 360 - abs;
        }

        /// <summary>Height 0..1 of the current hop: up with OutQuad, then back down the same curve.</summary>
        static float Hop(float t, int numJumps)
        {
            if (t <= 0 || t >= 1) return 0;
            var f = t * numJumps;
            var k = f - (float)Math.Floor(f);
            var half = k < 0.5f ? k * 2 : (1 - k) * 2;
            return EaseManager.Evaluate(Ease.OutQuad, half);
        }
    }
}
