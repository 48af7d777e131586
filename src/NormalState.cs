/*
 * Drives the racer in its running form. OnStart stops the snow's rotation, plays the idle pose,
 * places the snow and camera at the racer, and refreshes the animator once. Each frame, unless the
 * racer is flagged as hit or IsOverSnowPointInZAxis holds, it picks the idle or run animation and
 * moves the racer forward with sideways steering. It then checks for a fall or the end of the
 * field, and updates the animator last. Entering a WallL or WallR trigger plays the start
 * animation.
 */
using System;
using UniRx;
using UniRx.Triggers;
using UnityEngine;

public class NormalState : BaseState
{
    private float _snowDistance;
    private bool _isHittingPlayerInNeedle;
    private Vector3 _prevPos;
    private CharacterMovement _movement;
    /// <summary>
    /// Starts true; OnUpdate animates and moves the racer only while it is true.
    /// </summary>
    private bool _isRun = true;
    public override void Init(StateArguments arg, CharacterStateType type)
    {
        base.Init(arg, type);
        Bind();

    }
    public override void OnStart()
    {
        // 雪の入り口も針に変形だからスノーを回転を止める
        StageConductor.instance.SnowBehaviour.StopRotate();

        _movement = _animator.GetMovement();
        // animatorをＴポーズで入るようにする
        PlayAnimation(Constant.Tag.IDLE);

        _prevPos = StageConductor.instance.MainCharacter.transform.position;
        // ブレンドツリーのmovingSpeedを１にする
        _animator.SetFloat("MovingSpeed", 1);

        // スノーの初期位置を利用してxを決める
        StageConductor.instance.SnowBehaviour.transform.position = new Vector3(_movement.InitSnowPointX, _movement.SnowPoint.transform.position.y, StageConductor.instance.MainCharacter.transform.position.z);

        // シネマシーンの座標もプレイヤーの座標合わせる
        StageConductor.instance.VirtualCamera.transform.position = new Vector3(0, StageConductor.instance.MainCharacter.transform.position.y, 0);
        // The animator is updated once with no input, so it is refreshed before the first
        // frame's input arrives.
        _animator.OnUpdate(Vector2.zero);

    }

    public override void OnUpdate(Vector2 dir)
    {
        // 雪に追いつかれたら変形できない
        if (_isHittingPlayerInNeedle)
        {
            // 位置調整できない
            StageConductor.instance.MainCharacter.transform.position = StageConductor.instance.MainCharacter.transform.position;
             return;
        }
        
        // ゴールまでもスタートしない
        if (_movement.IsOverSnowPointInZAxis())
        {
            // Returning here also skips the animator update at the end of OnUpdate.
            return;
        }

        if (_isRun) {
            Animate(dir);
            Move(dir);
        }
        _animator.OnUpdate(dir);
    }

    public override void OnEnd()
    {
    }
    private void Bind()
    {
        _animator.OnTriggerEnterAsObservable()
            .Subscribe(x =>
            {
                OnGimmickTriggerEnter(x);
            });
    }
    // 退化ギミック
    private void OnGimmickTriggerEnter(Collider c)
    {
        switch (c.tag)
        {
            case nameof(Constant.TagName.WallL):
            case nameof(Constant.TagName.WallR):
                PlayAnimation(Constant.Tag.START);
                break;
            default:
                break;
        }
    }
    // アイテム
    private void OnItemTriggerEnter(Collider c)
    {
        switch (c.tag)
        {
            case nameof(Constant.TagName.Item):
                // A collider without ItemBase, or one already consumed, is skipped, so an item is
                // counted once even if its trigger fires again.
                if(!c.GetComponent<ItemBase>() || c.GetComponent<ItemBase>().GetIsConsumed())
                {
                    return;
                }
                // 情報をリストに登録
                StageConductor.instance.StageItemHandlerController.AddFoundItem(_movement.OnlyId);
                // テキストのアイテム数値を増やす
                StageConductor.instance.SnowBehaviour.AfterstateItemCountIncreaseCount();
                c.GetComponent<ItemBase>().SetIsConsumed();
                break;
            default:
                break;
        }
    }

    #region
    private void Animate(Vector2 dir)
    {
        // Zero input shows the idle pose with blend speed 0; any other input plays the run
        // animation at blend speed 1.
        if (dir == Vector2.zero)
        {
            // Tポーズ状態にする
            PlayAnimation(Constant.Tag.IDLE);
            _animator.SetFloat("MovingSpeed", 0);
            return;
        }

        PlayAnimation(Constant.Tag.RUNDY);
        _animator.SetFloat("MovingSpeed", 1);
    }

    private void Move(Vector2 dir)
    {
        // The racer runs forward (+z), steered sideways by the input, and keeps to the course.
        _movement.Move(new Vector2(dir.x, 1f));
        // CheckCourse may switch state (fall or goal) or enter the next field, and the rest of
        // Move still runs in this frame afterwards.
        CheckCourse();

        var mainCharacter = StageConductor.instance.MainCharacter;
        var snowBehaviour = StageConductor.instance.SnowBehaviour;

        // Displacement since the last frame; in the branch below it carries the snow along with
        // the racer before both are snapped to x 0, y 0.
        Vector3 DeltaPos = mainCharacter.transform.position - _prevPos;

        // クリアまでできなくする
        if (mainCharacter.transform.position.z >= _movement.EndPointZ)
        {
            snowBehaviour.transform.position += DeltaPos;
            mainCharacter.transform.position = new Vector3(0, 0, mainCharacter.transform.position.z);
            // 片方だけのみ追加
            snowBehaviour.transform.position = new Vector3(0, 0, snowBehaviour.transform.position.z);
            // _prevPos is taken after the snap, so the next frame's delta is measured from the
            // snapped position.
            _prevPos = mainCharacter.transform.position;
        }
        else
        {
            // プレイヤーと瞬間移動したテレポートと相殺しないようにチェックしてた時点の正面に移動した位置情報を入れる
            _prevPos = mainCharacter.transform.position;
            // 基準点到着フラグをtrueにする
            _movement.SetArrivedStandardPoint();
        }
        // The needle object is kept on the racer's position every frame the racer moves.
        _movement.NeedleObject.transform.position = mainCharacter.transform.position;
    }
    #endregion

    /// <summary>
    /// Off the floor the racer falls. At the end of its own field a racer goes on to the next field;
    /// at the end of the last field it reaches the goal.
    /// </summary>
    private void CheckCourse()
    {
        var field = _model.CurrentField;
        // A fall needs both conditions: not grounded and more than 0.5 below the field start. With
        // Start.y 2 the racer falls once y drops below 1.5.
        if (!_controller.isGrounded && _transform.position.y < field.Start.y - 0.5f)
        {
            SetState(CharacterStateType.FallDown);
            return;
        }
        // The 0.01 margin counts a racer close to the end as arrived: with MaxZ 50, z 49.995
        // passes on to the next-field check.
        if (_transform.position.z < field.MaxZ - 0.01f) return;

        var next = field.GetNextField();
        // No next field means this is the last one, so reaching its end is the goal.
        if (next == null)
        {
            SetState(CharacterStateType.Goal);
        }
        else
        {
            GetComponent<CharacterPresenter>().EnterNextField(next);
        }
    }
}
