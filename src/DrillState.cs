/*
 * Drives a racer while it rides a drill gimmick. Each update plays the gimmick's animation and
 * then does one of two things: it pushes the body sideways by input, or, once the gimmick reports
 * its end, pins the racer to the elevator's Z and turns it. Bottom collisions, subscribed on
 * start, re-align the gimmick and recount how far along the drill path the racer has come. That
 * recount sets the step size, step count and path distance that the stepping code shares.
 * CompleteAction ends the ride: it stops tweens and the loop sound, returns the dash racer to
 * Normal and the drill racer to MoveSpecialIdle, and starts the gimmick manager's 3.0 transition.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Game.Core.InGame;
using UnityEngine;
using Game.Config;
using PathCreation;
using UniRx;

public class DrillState : BaseState
{
    /// <summary>
    /// One step along the drill path is the path length over twice its segment count, so a path of
    /// length 40 with 4 segments gives steps of 5.
    /// </summary>
    private float _consumeDistanceParam;
    private float _consumeDistance;
    private int _consumeCount;
    private int _maxConsumeCount;
    /// <summary>
    /// World Z of the gimmick, taken once on start; CheckPosition counts path steps from here.
    /// </summary>
    private float _gimmickStartPosZ;
    /// <summary>
    /// The config is looked up again on every access.
    /// </summary>
    private float moveSpeed => CharacterStateType.Drill.GetStateParamConfig().MoveSpeed;
    private DrillGimmick _gimmick;

    public override void Init(StateArguments arg, CharacterStateType type)
    {
        base.Init(arg, type);
    }

    public override void OnStart()
    {
        base.OnStart();
        // The ride is known once the racer has reached it.
        _gimmick = (DrillGimmick)_args.Gimmick;
        // The collision handler reads _gimmick, so the cast has to come before any collision can
        // reach it.
        Bind();
        _gimmickStartPosZ = _gimmick.transform.position.z;
    }

    public override void OnUpdate(UnityEngine.Vector2 dir)
    {
        Animate(dir);
        Move(dir);
    }

    private void Bind()
    {
        // Every bottom collision re-aligns the gimmick and the facing, then re-measures progress
        // along the path; only drill obstacles play the gimmick sound.
        // Only while drilling: the subscription outlives the state.
        _view.OnBottomCollisionEnterAsObservable.Where(_ => IsCurrentType()).Subscribe(c =>
                {
                    if (c.gameObject.tag == TagName.DRILL_OBSTACLE)
                    {
                        SoundManager.Instance.Play(_gimmick.SE);
                    }

                    _gimmick.Adjust();
                    SetDirectionX(transform.localPosition.x);
                    CheckPosition();
                })
                .AddTo(this);
    }


    private void Animate(UnityEngine.Vector2 dir)
    {
        _gimmick.Animate();
    }


    private void Move(UnityEngine.Vector2 dir)
    {
        // Once the gimmick is done, input is ignored and CheckReturn runs every update.
        if (_gimmick.IsEnd)
        {
            CheckReturn();
        }
        else
        {
            // Sideways only; Acceleration mode ignores mass, so the push is dir.x times moveSpeed,
            // and a dir.x of 0 adds nothing.
            rb.AddForce(Vector3.right * dir.x * moveSpeed, ForceMode.Acceleration);
        }
    }

    private void CheckPosition()
    {
        // Both counters restart from zero, so each collision re-measures from the gimmick's start
        // instead of adding to the last count.
        _consumeDistance = 0;
        _consumeCount = 0;

        _consumeDistanceParam = drillPathCreator.path.length / (drillPathCreator.bezierPath.NumSegments * 2.0f);
        var pos = _gimmickStartPosZ;
        // Walks along the path from the gimmick's start Z until the sample point reaches the
        // character's current Z or the path's end, so _consumeCount ends as the number of steps
        // already drilled and _consumeDistance as the matching path distance.
        while (pos < Transform.localPosition.z && _consumeDistance < drillPathCreator.path.length)
        {
            _consumeDistance += _consumeDistanceParam;
            pos = drillPathCreator.path.GetPointAtDistance(_consumeDistance, EndOfPathInstruction.Stop).z;
            _consumeCount++;
        }
        // Allows one step beyond the measured position: if 3 steps reached the racer's Z, the cap
        // is 4.
        _maxConsumeCount = _consumeCount + 1;
    }

    /// <summary>
    /// Steps the racer one path step, forward when Z velocity is zero or positive and back
    /// otherwise. The count stays within 0.._maxConsumeCount, and the racer moves only if the new
    /// point is really ahead of it (or behind, when stepping back).
    /// </summary>
    private void Consume()
    {
        if (rb.velocity.z >= 0)
        {
            if (_consumeCount < _maxConsumeCount)
            {
                _consumeDistance += _consumeDistanceParam;
                var pos = drillPathCreator.path.GetPointAtDistance(_consumeDistance, EndOfPathInstruction.Stop);

                if (pos.z > Transform.localPosition.z)
                {
                    Transform.localPosition = pos + drillPathCreator.path.GetNormal(drillPathCreator.bezierPath.NumSegments);
                    _consumeCount++;
                }
            }
        }
        else
        {
            if (_consumeCount > 0)
            {
                _consumeDistance -= _consumeDistanceParam;
                var pos = drillPathCreator.path.GetPointAtDistance(_consumeDistance, EndOfPathInstruction.Stop);

                if (pos.z < Transform.localPosition.z)
                {
                    Transform.localPosition = pos + drillPathCreator.path.GetNormal(drillPathCreator.bezierPath.NumSegments);
                    _consumeCount--;
                }
            }
        }
    }

    private void ClampPosition()
    {
        var pos = Transform.position;
        // Keeps world X within -11 to 7; an X of 9 becomes 7.
        pos.x = Mathf.Clamp(pos.x, -11.0f, 7.0f);
        Transform.position = pos;
    }

    private void CheckReturn()
    {
        var lpos = Transform.localPosition;
        // Only Z changes; X and Y keep the racer's own local values.
        lpos.z = gimmickManager.Elevator.transform.localPosition.z;
        Transform.localPosition = lpos;
        SetDirectionX(-90);
    }

    public void CompleteAction()
    {
        // Kills tweens on the racer's transform before the states change, so none keep moving it.
        Transform.DOKill();
        SoundManager.Instance.StopLoopSE();
        playerManager.DashPlayer.SetCharacterState(CharacterStateType.Normal);
        playerManager.DrillPlayer.SetCharacterState(CharacterStateType.MoveSpecialIdle);
        gimmickManager.TransitionMove(3.0f);
    }
}
