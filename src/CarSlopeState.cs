/*
 * Drives a racer on a car slope ride. OnStart reads the field's CarSlopeConfig and the model's
 * current gimmick, then starts the car with the S settings and the model's block count and stops
 * any leftover goal tween. Each update animates, moves forward by input unless IsStopMove is set,
 * and clamps the racer at the ride's start. Once the racer is past the start and _isFirstAction is
 * false, Consume builds CompleteSequence: three tweens that drive the gimmick through its S, M and
 * L consume phases. StumbleAction can jump that sequence to its end, and CompleteAction resets the
 * flag and clears the model's removed blocks.
 */
using System.Linq;
using UnityEngine;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UniRx;
using CarSlope;

/// <summary>
/// 車坂の動き
/// </summary>
public partial class CarSlopeState : BaseState
{
    private float _makeDistance;
    private CarSlopeGimmick _gimmick;
    private int _clearCountS;
    private int _clearCountM;
    private int _clearCountL;
    private float _clearDurationS;
    private float _clearDurationM;
    private float _clearDurationL;
    private float _aftorSlopeDuration;
    private float _aftorJumpDuration;
    private DG.Tweening.Sequence _stumbleSequence;
    private float _gimmickStartPosZ;
    private int _desiredFrameDelay;
    private bool _isFirstAction;

    public override void Init(StateArguments arg, CharacterStateType type)
    {
        base.Init(arg, type);
    }

    public override void OnStart()
    {
        // The ride is known once the racer has reached it.
        Bind();
        // The car runs for the state's first ConsumeEnter value, taking its S blocks at a time.
        _gimmick.MoveStart(_model.BlockCount.Value, _clearCountS, _clearDurationS, _aftorSlopeDuration, RunOnNextField);

        // Kills any sequence still held on this state before a new one can be built.
        OnGoalTweenStop();
    }

    public override void OnUpdate(Vector2 dir)
    {
        Animate(dir);
        Move(dir);
        CheckPosition();
    }

    /// <summary>
    /// 値の代入
    /// </summary>
    private void Bind()
    {
        var config = CM.individualField.GetGimmickConfig<CarSlopeConfig>();

        _makeDistance = config.MakeDistance;

        _gimmick = _model.CurrentCarSlopeGimmick;

        // 減る投数S
        _clearCountS = config.ClearCountS;

        // 減る投数M
        _clearCountM = config.ClearCountM;

        // 減る投数L
        _clearCountL = config.ClearCountL;

        // 減らす間隔S
        _clearDurationS = config.ClearDurationS;

        // 減らす間隔M
        _clearDurationM = config.ClearDurationM;

        // 減らす間隔L
        _clearDurationL = config.ClearDurationL;


        // スケボーパカパカ時の始点
        _aftorSlopeDuration = config.AftorSlopeDuration;

        // スケボーパカパカ時の終点
        _aftorJumpDuration = config.AftorJumpDuration;

        // ブロックがチェンジする時の遅延フレーム
        _desiredFrameDelay = config.DesiredFrameDelay;

        // Taken in local space, since Consume compares it with the racer's own local z.
        _gimmickStartPosZ = _gimmick.transform.localPosition.z;
    }

    /// <summary>
    /// アニメーション
    /// </summary>
    /// <param name="dir"></param>
    private void Animate(Vector2 dir)
    {
        

        var animState = _animator.GetAnimState();

        // With no sideways input only an already running animation is refreshed, and the animation
        // state is written back before returning.
        if (0.0f == dir.x )
        {
            switch (animState)
            {
                case CharacterAnimationType.Run:
                    _animator.Turn(dir);
                    _animator.Run();
                    break;
            }

            _animator.SetAnimState(animState);

            return;
        }

        if ((dir.x != 0 ) && IsCurrentType())
        {
            _animator.Turn(dir);
            _animator.Run();
        }
        else
        {
            Machine.Stop();
        }
    }

    /// <summary>
    /// 移動
    /// </summary>
    /// <param name="dir"></param>
    private void Move(Vector2 dir)
    {
        if (IsStopMove)
        {
            return;
        }

        // Uses MoveSpeed directly, scaled by PLAYER_SPEED_RATIO and frame time, with no speed ramp
        // through the model.
        var posX = (dir.x != 0) ? _model.MoveSpeed * Time.deltaTime * InGameManager.PLAYER_SPEED_RATIO : 0.0f;

        _controller.Move(Vector3.forward * posX);
    }

    /// <summary>
    /// 位置調整
    /// </summary>
    private void CheckPosition()
    {
        if (IsStopMove)
        {
            return;
        }

        Consume();
    }

    private void Consume()
    {
        var posZ = _transform.localPosition.z;

        // Walking back past the ride's start is undone by pinning local z to it.
        if (posZ <= _gimmickStartPosZ)
        {
            var localPos = _transform.localPosition;

            localPos.z = _gimmickStartPosZ;
            _transform.localPosition = localPos;
            
            return;
        }

        if (!_isFirstAction)
        {
            _isFirstAction = true;

            CompleteSequence = DOTween.Sequence();


            // Frame deadlines 345 and 390 frames ahead, each shortened by DesiredFrameDelay.
            // Before its deadline a tween starts from _aftorSlopeDuration, after it from
            // _aftorJumpDuration; with a delay of 45, tween1's deadline is 300 frames away.
            var limitStartFrame = GRGameManager.Instance.ParameterService.FrameCount + 345 - _desiredFrameDelay;
            var stumbleLimitStartFrame = GRGameManager.Instance.ParameterService.FrameCount + 390 - _desiredFrameDelay;

            // Each tween eases a value toward _aftorJumpDuration over 4, 2 and 3 seconds in turn,
            // 9 in all. On every update it passes that value to ConsumeEnter, along with its
            // phase's clear count and animation state.
            var tween1 = DOTween.To(
                () => limitStartFrame > GRGameManager.Instance.ParameterService.FrameCount ? _aftorSlopeDuration : _aftorJumpDuration,
                (val) => {

                    // 調整関数に状態を送る
                    _gimmick.SetAnimationState(2);
                    _gimmick.ConsumeEnter(_clearCountS, val);
                },
                _aftorJumpDuration,
                4.0f
            );

            CompleteSequence.Append(tween1);

            var tween2 = DOTween.To(
                () => stumbleLimitStartFrame > GRGameManager.Instance.ParameterService.FrameCount ? _aftorSlopeDuration : _aftorJumpDuration,
                (val) => {

                    _gimmick.SetAnimationState(1);
                    _gimmick.ConsumeEnter(_clearCountM, val);
                },
                _aftorJumpDuration,
                2.0f
            );

            CompleteSequence.Append(tween2);

            var tween3 = DOTween.To(
                () => _aftorSlopeDuration,
                (val) => {
                    
                    _gimmick.SetAnimationState(3);
                    _gimmick.ConsumeEnter(_clearCountL, val);
                },
                _aftorJumpDuration,
                3.0f
            );

           CompleteSequence.Append(tween3);


            // When all three phases finish, CompleteAction lets the next update past the start
            // build a new sequence.
            CompleteSequence.OnComplete(() => CompleteAction());
            
        }

    }

    public void CompleteAction()
    {
        _isFirstAction = false;
        _model.removeBlocks.Clear();
    }

    public void StumbleAction()
    {
        // Only a sequence in progress can be finished; Complete jumps it to its end, which also
        // runs its OnComplete.
        if (!_isFirstAction)
        {
            return;
        }

        CompleteSequence.Complete();
    }
}
