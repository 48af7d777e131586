using UnityEngine;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UniRx;
using BridgeOnly;

/// <summary>
/// ブリッジオンリーの動き
/// </summary>
public class BridgeOnlyState : BaseState
{
    private float moveSpeed => _model.MoveSpeed * InGameManager.PLAYER_SPEED_RATIO;
    private float _consumeDistanceParam;
    private float _consumeDistance;
    private int _consumeCount;
    private int _maxConsumeCount;
    private float _gimmickStartPosZ;
    // The unit of Z a plank was last consumed in.
    private int? _consumedUnit;
    private BridgeOnlyGimmick _gimmick;

    public override void Init(StateArguments arg, CharacterStateType type)
    {
        base.Init(arg, type);
    }

    public override void OnStart()
    {
        // The bridge is the one the racer got on, so it is read when the state starts.
        Bind();
        // The plank count restarts on each entry.
        _consumeCount = 0;
        _consumedUnit = null;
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
        var bridgeOnlyConfig = CM.individualField.GetGimmickConfig<BridgeOnlyConfig>().GetSinglonFromArg();

        _consumeDistanceParam = bridgeOnlyConfig.ConsumeDistanceParam;
        _consumeDistance = bridgeOnlyConfig.ConsumeDistance;
        _maxConsumeCount = bridgeOnlyConfig.ConsumeCount;
        _gimmick = _model.CurrentBridgeOnlyGimmick;

        // The bridge's start in the racer's own frame (racers are not children of the fields here).
        _gimmickStartPosZ = _transform.parent.InverseTransformPoint(_gimmick.transform.position).z;
       
    }

    /// <summary>
    /// アニメーション
    /// </summary>
    /// <param name="dir"></param>
    private void Animate(Vector2 dir)
    {
        var animState = _animator.GetAnimState();

        if (dir.x != 0)
        {
            if (IsCurrentType())
            {
                _animator.Turn(dir);
                _animator.Run();
            }
            else
            {
                Machine.Stop();
                animState = _animator.GetAnimState();
            }
        }
        else
        {
            if (_animator.CanIdle())
            {
                _animator.Stop();
            }
        }

        _animator.SetAnimState(animState);
    }

    /// <summary>
    /// 移動
    /// </summary>
    /// <param name="dir"></param>
    private void Move(Vector2 dir)
    {
        _model.SetSpeedValue(dir.x, moveSpeed, InGameManager.PLAYER_SPEED_ACCELE_RATIO);

        // Holding no direction gives zero movement even if the model speed has not slowed to zero
        // yet.
        var posX = (dir.x != 0) ? _model.Speed * Time.deltaTime : 0.0f;

        _controller.Move(Vector3.forward * posX);
    }

    /// <summary>
    /// 位置調整
    /// </summary>
    private void CheckPosition()
    {
        CheckReturn();
    }

    /// <summary>
    /// 戻り
    /// </summary>
    private void CheckReturn()
    {
        var posZ = _transform.localPosition.z;

        // The character is clamped so it cannot go back past the start of the bridge.
        if (posZ <= _gimmickStartPosZ)
        {
            var localPos = _transform.localPosition;

            localPos.z = _gimmickStartPosZ;
            _transform.localPosition = localPos;

            return;
        }

        // Once every plank is used, the rest of the distance is turned into a plank count rounded
        // up, e.g. 7.5 units at 2 units each gives 4.
        if (_maxConsumeCount <= _consumeCount)
        {
            var remainingDist = posZ - _gimmickStartPosZ;
            var toConsumeDist = remainingDist / _consumeDistance;
            var toConsumeCount = Mathf.CeilToInt(toConsumeDist);

            _consumeCount += toConsumeCount;

            _gimmick.ConsumeExit(toConsumeCount, () => {
                
                _model.ResetDefaultSpeed();

                OnEnd();
               
            });

            return;
        }

        // The fractional part of Z; within ConsumeDistanceParam of the next whole unit a plank is
        // consumed, e.g. with 0.1 from 0.9 upward, once for each unit.
        var dist = posZ - (int)posZ;
        if ((int)posZ == _consumedUnit) return;

        if (1.0f - _consumeDistanceParam < dist)
        {
            _consumedUnit = (int)posZ;
            _consumeCount++;
            _gimmick.Consume();
        }
        else
        {
            // The modulo runs before the zero check below; with a float divisor a zero distance
            // yields NaN, which compares unequal to zero.
            var isEven = ((int)posZ % _consumeDistance) == 0;

            if (isEven)
            {
                if( _consumeDistance != 0 )
                {
                  _consumedUnit = (int)posZ;
                  _consumeCount++;
                  _gimmick.Consume();
                }
            }
        }
    }

}
