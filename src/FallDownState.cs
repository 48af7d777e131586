/*
 * Plays a racer's fall. Start launches a cancellable sequence that makes the body kinematic and
 * tweens it straight down to the ground found by a raycast. After fixed pauses it shows a fallen
 * model chosen by the racer's colour and switches to MoveSpecialIdle. Ending the state triggers
 * game over when the racer is the player.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using System.Threading;
using Game.Core.InGame;
using UnityEngine;
using UniRx;

public class FallDownState : BaseState
{
    private float _snowDropRate;

    public override void OnStart()
    {
        base.OnStart();
        // Runs on Cts's token, so cancelling it stops the remaining waits and the state switch.
        FallDownAsync(Cts.Token).Forget();
        Observable
        .FromEvent<UnityEngine.Collision>(
            h => view.OnBottomCollisionEnter += h,
            h => view.OnBottomCollisionEnter -= h)
        .Subscribe(c =>
        {
        })
        .AddTo(this);
    }
    private async UniTask FallDownAsync(CancellationToken token)
    {
        if (view.IsForcedLookUp)
        {
            SetLookUp(view.ForcedLookUp);
        }

        SoundManager.Instance.Play(AudioName.SE_DRILL_SHAKE);
        // The animator is off, so it no longer poses the body during the tween.
        mAnimator.enabled = false;
        Transform.up = Vector3.up;
        var pos = GetFallDownDestination();

        // The fall moves at 20 units per second, so a 10-unit drop takes 0.5 s.
        var duration = (transform.position - pos).magnitude / 20.0f;
        SoundManager.Instance.Play(AudioName.SE_GAMEOVER_FALLDOWN);
        // Kinematic so physics does not fight the tween; it is switched back only after all three
        // waits.
        _rb.isKinematic = true;

        transform.DOMove(pos, duration);

        await UniTask.Delay(System.TimeSpan.FromSeconds(duration), cancellationToken: token);

        // A further 0.5 s after the tween's own length before the fallen model appears.
        await UniTask.Delay(System.TimeSpan.FromSeconds(0.5f), cancellationToken: token);
        if (view.IsDrill)
        {
            // ColorID indexes the model array, so it must be below that array's length.
            fallDownModelsDrill[view.Model.ColorID].SetActive(true);
        }
        else
        {
            fallDownModels[view.Model.ColorID].SetActive(true);
        }
        await UniTask.Delay(System.TimeSpan.FromSeconds(2.1f), cancellationToken: token);

        _rb.isKinematic = false;
        SetState(CharacterStateType.MoveSpecialIdle);
    }

    private Vector3 GetFallDownDestination()
    {
        // Casts down from RayStartHeight above the racer and 1 unit ahead in Z. A hit lands the
        // racer at the hit's Y plus _snowDropRate; a miss drops it by RayStartHeight.
        Ray ray = new Ray(transform.position + new Vector3(0, view.RayStartHeight, 1.0f), Vector3.down);
        if (Physics.Raycast(ray, out RaycastHit raycast))
        {
            return new Vector3(transform.position.x, raycast.point.y + _snowDropRate, transform.position.z);
        }
        return new Vector3(transform.position.x,
            transform.position.y - view.RayStartHeight, transform.position.z);
    }

    /// <summary>The fallen models by colour, shown when the fall ends (the drill ones for a drill racer).</summary>
    public GameObject[] fallDownModels = new GameObject[0];
    public GameObject[] fallDownModelsDrill = new GameObject[0];

    /// <summary>The player's fall ends its race.</summary>
    public override void OnEnd()
    {
        if (_model.IsPlayer)
        {
            InGameManager.Instance.GameOver();
        }
    }
}
