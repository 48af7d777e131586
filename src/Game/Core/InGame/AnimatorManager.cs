using UnityEngine;

namespace Game.Core.InGame
{
    /// <summary>
    /// Plays the race's screen animations (cut-ins, result) by state name.
    /// </summary>
    public class AnimatorManager : GRSingletonMonoBehaviour<AnimatorManager>
    {
        [SerializeField] private Animator _cutIn;
        [SerializeField] private Animator _result;

        /// <summary>Plays the named state on the animator of the type and hands it back.</summary>
        public Animator Show(AnimatorType type, string stateName)
        {
            var animator = type == AnimatorType.CutIn ? _cutIn : _result;
            animator.gameObject.SetActive(true);
            animator.Play(stateName);
            return animator;
        }
    }
}
