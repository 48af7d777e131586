/*
 * Moves a racer up an elevator gimmick along the dash path. Each update with zero or forward Z
 * velocity does three things. It animates the gimmick while the camera scrolls, or otherwise stops
 * the dash spline from following. It pushes the body along dirZ. It recounts how many path steps
 * the elevator has climbed from its starting height. CompleteAction ends the ride by turning
 * camera scroll off, adding the gimmick's ground surface, stopping the loop sound and handing the
 * dash racer to Normal and the elevator racer to MoveSpecialIdle.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Game.Core.InGame;
using UnityEngine;
using Game.Config;
using PathCreation;

public class ElevatorState:BaseState
{
    private float _makeDistance;
    private ElevatorGimmick _gimmick;
    private float _moveElSpeed, _minElMoveSpeed, _maxElMoveSpeed, _moveElSpeedRate;

    private float moveSpeed => CharacterStateType.Elevator.GetStateParamConfig().MoveSpeed;
    private float _consumeDistance;
    private float _consumeDistanceParam;
    private int _consumeCount;
    private int _maxConsumeCount;
    /// <summary>
    /// The elevator's local Y at start, the zero point for counting climbed steps.
    /// </summary>
    private float _startElLocalPositionY;
    /// <summary>
    /// Copied from the gimmick once on start, so later changes on the gimmick are not seen here.
    /// </summary>
    private float _panicSpeed;

    private Sequence _completeSequence;

    public override void Init(StateArguments arg, CharacterStateType type)
    {
        base.Init(arg, type);
    }

    public override void OnStart()
    {
        base.OnStart();
        // The ride is known once the racer has reached it.
        _gimmick = (ElevatorGimmick)_args.Gimmick;
        Bind();
        _consumeCount = 1;
        _consumeDistance = 0;
        _startElLocalPositionY = _gimmick.transform.localPosition.y;
        _panicSpeed = _gimmick.PanicSpeed;
        _moveElSpeed = moveSpeed;
        // A step is the path length over twice the segment count, so a cap of 2 × segments covers
        // the whole path; 4 segments give 8 steps.
        _consumeDistanceParam = dashPathCreator.path.length / (dashPathCreator.bezierPath.NumSegments * 2.0f);
        _maxConsumeCount = dashPathCreator.bezierPath.NumSegments * 2;
    }

    public override void OnUpdate(UnityEngine.Vector2 dir)
    {
        Animate(dir);
        Move(dir);
    }

    private void Bind()
    {
    }

    private void Animate(UnityEngine.Vector2 dir)
    {
    }

    private void Move(UnityEngine.Vector2 dir)
    {
        // Negative Z velocity skips the whole update: no animation, no force, no recount.
        if (rb.velocity.z >= 0)
        {
            if (cutInManager.CameraScroll)
            {
                _gimmick.Animate();
            }
            else
                dashSpline.follow = false;
            // How far the racer is ahead of the elevator in Z, floored at 0 so a racer behind it
            // gets no push. Being 2.5 ahead with a speed of 4 gives an acceleration of 10 times
            // dirZ.
            var rateZ = Transform.localPosition.z - _gimmick.transform.localPosition.z;
            if (rateZ < 0)
            {
                rateZ = 0;
            }
            if (_gimmick.IsPanic)
            {
                // While panicking, the distance is ignored and the gimmick's own panic speed is
                // used.
                rb.AddForce(dirZ * _panicSpeed,ForceMode.Acceleration);
            }
            else
            {
                rb.AddForce(dirZ * rateZ* _moveElSpeed, ForceMode.Acceleration);
            }

            CheckPosition();
        }
    }

    private void CheckPosition()
    {
        _consumeDistance = 0;
        _consumeCount = 1;

        _consumeDistanceParam = dashPathCreator.path.length / (dashPathCreator.bezierPath.NumSegments * 2.0f);
        // Counts steps from the elevator's starting Y up to its current Y or the path's end; the
        // count starts at 1, matching OnStart.
        var pos = _startElLocalPositionY;
        // The length check ends the loop even when the gimmick sits above every point of the path.
        while (pos < _gimmick.transform.localPosition.y && _consumeDistance < dashPathCreator.path.length)
        {
            _consumeDistance += _consumeDistanceParam;
            pos = dashPathCreator.path.GetPointAtDistance(_consumeDistance, EndOfPathInstruction.Stop).y;
            _consumeCount++;
        }
    }

    private void Consume()
    {
        // Advances one step, and moves the racer only when that point lies above the gimmick's
        // world Y. Otherwise the distance still grows but the count does not.
        _consumeDistance += _consumeDistanceParam;
        var pos = dashPathCreator.path.GetPointAtDistance(_consumeDistance, EndOfPathInstruction.Stop);

        if (pos.y <= _gimmick.transform.position.y)
        {
            return;
        }

        Transform.localPosition = pos + dashPathCreator.path.GetNormal(dashPathCreator.bezierPath.NumSegments);
        _consumeCount++;
    }

    public void CompleteAction()
    {
        Transform.DOKill();
        cutInManager.CameraScroll = false;
        _gimmick.AddGroundSurface();
        SoundManager.Instance.StopLoopSE();
        playerManager.DashPlayer.SetCharacterState(CharacterStateType.Normal);
        playerManager.ElevatorPlayer.SetCharacterState(CharacterStateType.MoveSpecialIdle);
    }
}
