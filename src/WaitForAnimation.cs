/*
 * Unity polls this yield instruction through keepWaiting each frame. It holds a coroutine while
 * the layer is in a transition, or while the next-state info is a looping state whose normalized
 * time is still short of its length. The public constructor always watches layer 0.
 */
using UnityEngine;

public partial class WaitForAnimation : CustomYieldInstruction
{
    private Animator m_animator;
    private int m_lastStateHash;
    private int m_layerNo;

    public WaitForAnimation(Animator animator, int hash)
    {
        Init(animator, 0, hash);
    }

    private void Init(Animator animator, int layerNo, int hash)
    {
        m_animator = animator;
        m_layerNo = layerNo;
        m_lastStateHash = hash; 
    }

    public override bool keepWaiting
    {
        get
        {
            var info = m_animator.GetNextAnimatorStateInfo(m_layerNo);
            var nextHash = m_animator.GetNextAnimatorStateInfo(m_layerNo).fullPathHash;
            bool inTransition = m_animator.IsInTransition(m_layerNo);
            bool toOtherState = inTransition && nextHash != m_lastStateHash;
            // Example: a looping state with length 2 and normalizedTime 1.5 gives 1.5 < 1.99, so
            // waiting continues.
            bool loopPlaying = info.loop && (info.normalizedTime < info.length - 0.01);
            // Any transition on the layer keeps waiting, so inTransition alone decides whenever
            // toOtherState would be true.
            return loopPlaying || toOtherState || inTransition;
        }
    }
}
