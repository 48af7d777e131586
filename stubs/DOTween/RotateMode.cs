// Stand-in for DOTween's RotateMode: how a rotation tween turns toward its end angles.
namespace DG.Tweening
{
    public enum RotateMode
    {
        /// <summary>The shortest way, never beyond 360°.</summary>
        Fast,
        /// <summary>The full difference, so 360° is a whole turn.</summary>
        FastBeyond360,
    }
}
