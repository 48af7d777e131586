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
            bool att = m_animator.IsInTransition(m_layerNo);
            bool att2 = att && nextHash != m_lastStateHash;
            // Keeps waiting while a looping state's normalized time is under its length minus
            // 0.01.
            bool att3 = info.loop && (info.normalizedTime < info.length - 0.01);
            // Any transition on the layer keeps waiting, so att alone decides whenever att2 would
            // be true.
            return att3 || att2 || att;
        }
    }
}
