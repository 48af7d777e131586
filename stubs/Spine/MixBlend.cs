// Stand-in for Spine's MixBlend: how an animation blends with the pose below it.
namespace Spine
{
    public enum MixBlend
    {
        Setup,
    }
}
