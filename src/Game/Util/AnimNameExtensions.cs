using System;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Game.Util
{
    /// <summary>
    /// Animation names as the animators know them, and waiting for an animation to end.
    /// </summary>
    public static class AnimNameExtensions
    {
        /// <summary>The animator state name of the enum value (GOAL_GAME, SPDMAX-CUTIN, ...).</summary>
        public static string GetStateName(this AnimName name)
        {
            return name.ToString().Replace("_HYPHEN_", "-");
        }

        /// <summary>Waits the length of the animator's current animation.</summary>
        public static UniTask GetAnimationLength(this Animator animator)
        {
            var length = animator.GetCurrentAnimatorStateInfo(0).length;
            return UniTask.Delay(TimeSpan.FromSeconds(length));
        }
    }
}
