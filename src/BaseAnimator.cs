/*
 * Drives an Animator on the same object by state name and runs follow-up actions once playback
 * settles. Each Play variant starts the state, calls Update(0), reads the layer-0 state hash and
 * hands it to WaitForAnimation. After that wait, the per-call callback runs, then the shared
 * AfterEvent. The Play overloads run the wait as a coroutine on this component, while
 * PlayCoroutine returns it for the caller to yield. Awake must run before any call, because every
 * method goes through Animator.
 */
using System;
using System.Collections;
using System.Diagnostics;
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class BaseAnimator : MonoBehaviour
{
    public Animator Animator { get; set; }
    /// <summary>
    /// Runs after every Play or PlayCoroutine wait, following that call's own callback. One
    /// assignment here affects all later calls.
    /// </summary>
    public Action AfterEvent { get; set; }

    protected virtual void Awake()
    {
        Animator = GetComponent<Animator>();
    }

    public void Play(string StateName, Action callback = null)
    {
        StateNameValidate(StateName);
        Animator.Play(StateName);
        Animator.Update(0);
        // The wait runs on this MonoBehaviour, so disabling or destroying the object stops it and
        // neither callback fires.
        StartCoroutine(AutoCoroutine());

        IEnumerator AutoCoroutine()
        {
            yield return new WaitForAnimation(Animator, GetCurrentNameHash());
            callback?.Invoke();
            AfterEvent?.Invoke();
        }
    }

    
    public void Play(string StateName, string LayerName, Action callback = null)
    {
        // Builds a "Layer.State" path, e.g. "Base Layer.Jump" from LayerName "Base Layer" and
        // StateName "Jump".
        Animator.Play(LayerName+"."+StateName);
        Animator.Update(0);
        StartCoroutine(AutoCoroutine());

        IEnumerator AutoCoroutine()
        {
            yield return new WaitForAnimation(Animator, GetCurrentNameHash());
            callback?.Invoke();
            AfterEvent?.Invoke();
        }
    }

    public void ResetAnimation(float startFrame = 0f)
    {
        // Restarts the current layer-0 state at a normalized time: 0 is the start and 0.5 is
        // halfway.
        Animator.Play(GetCurrentNameHash(), 0, startFrame);
    }

    public void SkipAnimation(string StateName)
    {
        StateNameValidate(StateName);
        // Compares short-name hashes on layer 0. If that state is already running, it jumps to
        // normalized time 1, its end; otherwise the state is simply started.
        if (GetCurrentNameHash() == Animator.StringToHash(StateName))
            Animator.Play(StateName, 0, 1.0f);
        else
            Animator.Play(StateName);
    }

    protected int GetCurrentNameHash()
    {
        return Animator.GetCurrentAnimatorStateInfo(0).shortNameHash;
    }

    
    public IEnumerator PlayCoroutine(string StateName, Action callback = null)
    {
        StateNameValidate(StateName);
        // Update(0) applies the Play immediately so the hash read next is the new state's.
        Animator.Play(StateName);
        Animator.Update(0);
        yield return new WaitForAnimation(Animator, GetCurrentNameHash());
        callback?.Invoke();
        AfterEvent?.Invoke();
    }
    public IEnumerator PlayCoroutine(string StateName, string LayerName, Action callback = null)
    {
        Animator.Play(LayerName+"."+StateName);
        Animator.Update(0);
        yield return new WaitForAnimation(Animator, GetCurrentNameHash());
        callback?.Invoke();
        AfterEvent?.Invoke();
    }

    private IEnumerator AutoCoroutine()
    {
        yield return null;
        yield return new WaitForAnimation(Animator, GetCurrentNameHash());
    }

    /// <summary>
    /// Without the DEBUG symbol, calls to this method are dropped from the build along with their
    /// arguments. With it, the method checks every layer for the hash and logs an error only if no
    /// layer has it.
    /// </summary>
    [Conditional("DEBUG")]
    private void StateNameValidate(string StateName)
    {
        var hash = Animator.StringToHash(StateName);
        for (var i = 0;i < Animator.layerCount; ++i)
        {
            if (Animator.HasState(i, hash)) return;
        }
        UnityEngine.Debug.LogError($"「{StateName}」はアニメーターに存在しません");
    }
}
