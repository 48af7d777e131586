/*
 * Wraps the racer's child Animator so views and states can play clips, cross-fade, set parameters
 * and switch root motion through one component. Init must run before any call that reaches
 * Animator, since the animator is looked up only there. The component also keeps the last input
 * direction and a tracked CharacterAnimationType, which Run and Stop set together with the clip
 * they play.
 */
using UnityEngine;

public class CharacterAnimator : MonoBehaviour
{
    public Animator Animator
    {
        get;private set;
    }

    public void Init()
    {
        // GetComponentInChildren also checks this object itself; if no Animator is found, the
        // property stays null and every later call through it throws.
        Animator = GetComponentInChildren<Animator>();
    }

    public void Play(string state)
    {

        // Playing by name cross-fades over 0.1 seconds instead of jumping straight into the state.
        CrossFade(state, 0.1f);
    }

    public void Play(string state, int layer, float time)
    {
        Animator.Play(state, layer, time);
    }

    public void Play(int state, int layer, float time)
    {
        Animator.Play(state, layer, time);
    }

    public void CrossFade(string state, float dur)
    {
        Animator.CrossFade(state, dur);
    }

    public void SetFloat(string name, float value)
    {
        Animator.SetFloat(name, value);
    }

    public void SetUpperLayerWeight(float weight)
    {
        // Index 1 is the controller's second layer; a weight of 0 leaves it without effect and 1
        // applies it fully.
        Animator.SetLayerWeight(1, weight);
    }

    public void SetApplyMotion(bool value)
    {
        Animator.applyRootMotion = value;
    }

    // ---- Members the view and the states use ----

    /// <summary>The racer's input of the last frame, which leans the model's upper body.</summary>
    public Vector2 _velocity { get; private set; }

    public void OnUpdate(Vector2 dir)
    {
        _velocity = dir;
    }

    public void SetBool(string name, bool value)
    {
        Animator.SetBool(name, value);
    }

    public void SetTrigger(string name)
    {
        Animator.SetTrigger(name);
    }

    /// <summary>The movement of the racer this animator belongs to.</summary>
    public CharacterMovement GetMovement()
    {
        // Needs a CharacterPresenter on this same GameObject with its Model set, or this throws.
        return GetComponent<CharacterPresenter>().Model._movement;
    }

    private readonly UniRx.Subject<UniRx.Unit> _onFieldTrickChanged = new UniRx.Subject<UniRx.Unit>();
    public System.IObservable<UniRx.Unit> OnFieldTrickChangedAsObservable => _onFieldTrickChanged;

    // ---- The race's result reactions (InGameManager) ----

    public void SetColonyInformation(int colonyId, int reactionId)
    {
    }

    /// <summary>Plays the named animation.</summary>
    public void SetAnimatorStatus(string animId)
    {
        Play(animId);
    }

    // The animation the rides set and read.
    CharacterAnimationType _animState;

    public CharacterAnimationType GetAnimState()
    {
        return _animState;
    }

    public void SetAnimState(CharacterAnimationType type)
    {
        _animState = type;
    }

    /// <summary>Turns the racer toward the stick.</summary>
    public void Turn(Vector2 dir)
    {
        // A zero stick keeps the current heading; dir (1, 0) faces world +X, since the stick's y
        // is mapped onto world Z.
        if (dir != Vector2.zero) transform.rotation = Quaternion.LookRotation(new Vector3(dir.x, 0f, dir.y));
    }

    public void Run()
    {
        _animState = CharacterAnimationType.Run;
        Play(Constant.Tag.RUNDY);
    }

    /// <summary>
    /// True for any tracked state other than Idle.
    /// </summary>
    public bool CanIdle() => _animState != CharacterAnimationType.Idle;

    public void Stop()
    {
        _animState = CharacterAnimationType.Idle;
        Play(Constant.Tag.IDLE);
    }
}
