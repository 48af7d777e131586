// Stand-in for DOTween's Tween: a running tween advanced by the frame loop.
namespace DG.Tweening
{
    public abstract class Tween
    {
    }
}
