/*
 * Plays a speed-up particle and, while it plays, moves it each frame along its parent's local Z
 * toward a skin transform. Each play that is accepted cancels any earlier loop and starts a new
 * async loop. Further plays are ignored until Stop clears the active flag.
 */
using System;
using UnityEngine;
using UniRx;
using Cysharp.Threading.Tasks;
using System.Threading;

public class CharacterSpeedUpParticle : MonoBehaviour
{
    [SerializeField] private ParticleSystem _speedUpParticle;
    private CancellationTokenSource _cancellationToken;
    
    private bool _isActive;
    private float _defaultParticlePositionZ;

    private void Awake()
    {
        // The default local Z is read once and is the base that each frame's offset is added to.
        _defaultParticlePositionZ = _speedUpParticle.transform.localPosition.z;
    }

    private void OnDestroy()
    {
        // Cancelling ends the position loop when the object is destroyed.
        _cancellationToken?.Cancel();
    }

    public void PlaySpeedUpParticle(Transform skinTransform)
    {
        // Plays that arrive while the particle is already active are ignored.
        if (_isActive) return;
        _isActive = true;

        _speedUpParticle.Play();

        _cancellationToken?.Cancel();
        _cancellationToken = new CancellationTokenSource();
        OnUpdateAsync(skinTransform, _cancellationToken.Token).Forget();
    }

    private async UniTask OnUpdateAsync(Transform skinTransform, CancellationToken token)
    {
        while (true)
        {
            // The particle is pulled forward to 2 units short of the skin, measured from its
            // position at the default local Z read in Awake.
            var defaultPosition = _speedUpParticle.transform.parent.TransformPoint(new Vector3(0, 0, _defaultParticlePositionZ));
            // With the default point 5 units from the skin and a default Z of 1, dist is 3 and the
            // local Z becomes 4.
            var dist = Vector3.Distance(defaultPosition, skinTransform.transform.position) - 2;
            _speedUpParticle.transform.localPosition = new Vector3(0, 0, _defaultParticlePositionZ + dist);
            
            // The loop has no exit of its own and ends here when the token is cancelled.
            await UniTask.NextFrame(token);
        }
    }

    public void StopSpeedUpParticle()
    {
        // Stop clears the flag and stops emission, but the position loop keeps running until the
        // next play or destroy cancels it.
        _isActive = false;
        _speedUpParticle.Stop();
    }

    /// <summary>Plays the trail stretched toward the racer it belongs to.</summary>
    public void Play()
    {
        // Targets the parent when there is one, otherwise this object itself.
        PlaySpeedUpParticle(transform.parent != null ? transform.parent : transform);
    }

    public void Stop()
    {
        StopSpeedUpParticle();
    }
}
