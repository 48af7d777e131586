/*
 * Launches a racer up from a jump ramp. OnStart takes the model's current slope jump and starts an
 * async rise: each frame the vertical speed grows by a fixed step and the controller moves up by
 * it, until the speed exceeds the configured power. It then clears IsJump and hands landing to the
 * slope jump with the configured duration.
 */
using Cysharp.Threading.Tasks;
using Story.Service.Chara;
using System;
using System.Threading;
using Story.Service;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// ジャンプ台用ステート
/// </summary>
public class SlopeJumpState : BaseState
{
    private SlopeJump _slopeJump;

    private float _slopeJumpPower;
    private float _slopeJumpDuration;
    private float slopeJumpSlopeSpeed => 1.5f;

    public override void Init(StateArguments arg, CharacterStateType type)
    {
        base.Init(arg, type);

        _slopeJump = FindObjectOfType<SlopeJump>();
        _slopeJumpDuration = arg.Model.Config.SlopeJumpDuration;
        _slopeJumpPower = arg.Model.Config.SlopeJumpPower;
    }

    public override void OnStart()
    {
        _slopeJump = arg.Model.CurrentSlopeJump;
        _ = SlopeJumpAsync(arg.Controller.GetCancellationTokenOnDestroy());
    }

    private async UniTask SlopeJumpAsync(CancellationToken token)
    {
        // This equals power times the first frame's deltaTime: a power of 3 at 60 fps gives 0.05,
        // so about 61 frames pass before the loop ends.
        var speedYPerFrame = _slopeJumpPower / (1.0f / Time.deltaTime);
        var speedY = 0.0f;

        while (true)
        {
            if (speedY > _slopeJumpPower)
            {
                break;
            }

            speedY += speedYPerFrame;
            // The step is applied per frame and is not scaled by deltaTime.
            arg.Controller.Move(new Vector3(0.0f, speedY, 0.0f));

            await UniTask.WaitForEndOfFrame(token);
        }

        // 終了時の処理
        arg.Model.IsJump = false;
        _slopeJump.Land(transform, _slopeJumpDuration);
    }
}
