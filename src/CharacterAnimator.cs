using UnityEngine;

public class CharacterAnimator : MonoBehaviour
{
    public Animator Animator
    {
        get;private set;
    }

    public void Init()
    {
    }

    /// <summary>
    /// Shorthand that always cross-fades over a fixed 0.1 seconds.
    /// </summary>
    public void Play(string state)
    {

        CrossFade(state, 0.1f);
    }

    public void Play(string state, int layer, float time)
    {
        
    }

    /// <summary>
    /// Integer overload takes a state hash instead of a name, so no string lookup is needed.
    /// </summary>
    public void Play(int state, int layer, float time)
    {

    }

    public void CrossFade(string state, float dur)
    {
        
    }

    public void SetFloat(string state, float speed)
    {
        
    }

    public void SetUpperLayerWeight(float weight)
    {
        
    }

    public void SetApplyMotion(bool value)
    {
        
    }
}
