/*
 * Runs the racer while it is in needle form. On start it halts the snow's rotation, places the
 * snow and the camera at the racer, and sets the blend speeds. Each frame it updates the animator,
 * reads the snow point's z, then either moves the needle with the racer or handles idle input, and
 * calls Dead once that distance falls below EndPointZ. Trigger subscriptions made in Init play the
 * wait animation at a Goal collider and switch to Normal on leaving a Main collider. OnEnd
 * restores the snow's speed and rotation.
 */
using System;
using Cinemachine;
using Cysharp.Threading.Tasks;
using UniRx;
using UniRx.Triggers;
using UnityEngine;
using Task = System.Threading.Tasks.Task;

public class NeedleTrapState : BaseState
{
    // 針全体のアニメーターの変数
    private CharacterMovement _movement;
    // １フレーム前のプレイヤー情報
    private Vector3 _prevPos;
    // スノー進行回転のスピード
    private float _snowRotateSpeed = 1500;
    /// <summary>
    /// Z of the snow point, refreshed by CountSnowDistance; OnUpdate compares it with EndPointZ.
    /// </summary>
    private float _snowDistance;
    // 減少分のスノー距離
    private float _snowReductionDistance;
    // 針と当たったかどうか
    private bool _isHittingPlayer;
    // 移動中かどうか
    private bool _isMoving;
    // 人間から針になる速度
    private float movingSpeed
    {
        // Fixed at 6 and passed to the movement's MovingSpeed in OnStart, while the animator's own
        // MovingSpeed is set to 3.
        get { return 6f; }
    }
    public override void Init(StateArguments arg, CharacterStateType type)
    {
        base.Init(arg, type);
        // Bind runs from Init, not OnStart, so entering the state again through OnStart adds no
        // further subscriptions.
        Bind();
    }

    public override void OnStart()
    {
        // 雪の入り口も針に変形だからスノーを回転を止める
        StageConductor.instance.SnowBehaviour.SetSpeed();
        StageConductor.instance.SnowBehaviour.StopRotate();

        _movement = _animator.GetMovement();

        _isMoving = false;
        _isHittingPlayer = false;

        _movement.SetFloat("MovingSpeed", movingSpeed);

        _prevPos = StageConductor.instance.MainCharacter.transform.position;
        // ブレンドツリーのmovingSpeedを３にする
        _animator.SetFloat("MovingSpeed", 3);

        // The snow is set at the movement's initial snow x, the snow point's height and the
        // racer's z, so it starts level with the racer.
        StageConductor.instance.SnowBehaviour.transform.position = new Vector3(_movement.InitSnowPointX, _movement.SnowPoint.transform.position.y, StageConductor.instance.MainCharacter.transform.position.z);

        // シネマシーンの座標もプレイヤーの座標合わせる
        StageConductor.instance.VirtualCamera.transform.position = new Vector3(0, StageConductor.instance.MainCharacter.transform.position.y, 0);

    }

    public override void OnUpdate(Vector2 dir)
    {
        // The animator is updated before the distance check, so the check sees this frame's snow
        // point.
        _animator.OnUpdate(dir);

        CountSnowDistance();

        // _isMoving is reset in OnStart and set only in OnNeedleTriggerExit, just before the
        // switch to Normal.
        if (_isMoving)
        {
            Move(dir);
        } else 
        {
            PlayMovingAnimation(dir);
        }
        // 一番手前の針まで雪の距離を測ったらやられる
        if (_snowDistance < _movement.EndPointZ) {
            _isHittingPlayer = true;
            StageConductor.instance.MainCharacter.Dead(false, () =>
            {
                _movement.SetAnimationNumber(6);
            });
        }
    }
    public override void OnEnd()
    {
        // スノーの回転を再び開始
        StageConductor.instance.SnowBehaviour.RestoreInitialSpeedAndRotate();

    }
    private void Bind()
    {
        // Enter events reach OnGimmickTriggerEnter without an IsCurrentType filter; the exit
        // events below are filtered so they act only while this state is current.
        _animator.OnTriggerEnterAsObservable()
            .Subscribe(x =>
            {
                OnGimmickTriggerEnter(x);
            });
        // Leaving the trap's ground returns the racer to running.
        _animator.OnTriggerExitAsObservable()
            .Where(_ => IsCurrentType())
            .Subscribe(x => OnNeedleTriggerExit<NeedleTrapItem>(x));
    }
    // 退化ギミック
    private void OnGimmickTriggerEnter(Collider c)
    {
        switch (c.tag)
        {
            case nameof(Constant.TagName.Goal):
                OnNeedleTriggerEnter(c);
                break;
        }
    }
    private void OnNeedleTriggerEnter(Collider c) 
    {
        // Only Goal-tagged colliders come here (OnGimmickTriggerEnter).
        switch (c.tag)
        {
            case nameof(Constant.TagName.Goal):
                PlayAnimation(Constant.Tag.NEEDLE_WAIT);
                break;
        }
    }
    /// <summary>
    /// Only a Main-tagged collider acts: it marks the needle as moving and switches to the Normal
    /// state. Every other tag is ignored.
    /// </summary>
    private void OnNeedleTriggerExit<T>(Collider c) where T : ItemBase
    {
        switch (c.tag)
        {
            case nameof(Constant.TagName.Main):
                _isMoving = true;
                // 画面が切り替わるから、終わった時の処理
                SetState(CharacterStateType.Normal);
                break;
            default:
                break;
        }
    }

    #region
    private void PlayMovingAnimation(Vector2 dir)
    {
        // Only zero input acts: the racer dies, and the callback plays the damaged animation, sets
        // animation number 7 and hides the needle object. Any other input leaves everything
        // unchanged.
        if (dir == Vector2.zero)
        {
            StageConductor.instance.MainCharacter.Dead(false, () =>
            {
                // Maincharacterの位置を入り口と被らす
                PlayAnimation(Constant.Tag.NEEDLE_DAMAGED);
                _movement.SetAnimationNumber(7);
                _movement.NeedleObject.SetActive(false);

            });
            // 変形を解除する
            _animator.SetBool("IsPlay", true);
            return;
        }
    }
    /// <summary>
    /// Puts the needle object on the racer, and once the racer is past EndPointZ carries the snow
    /// along with it. Example: EndPointZ 10, _prevPos (1,0,11), racer at (1,0,12): DeltaPos is
    /// (0,0,1), the snow shifts 1 in z, then racer and snow are snapped to x 0, y 0 with their z
    /// kept.
    /// </summary>
    private void Move(Vector2 dir)
    {
        var mainCharacter = StageConductor.instance.MainCharacter;
        var snowBehaviour = StageConductor.instance.SnowBehaviour;

        Vector3 DeltaPos = mainCharacter.transform.position - _prevPos;

        // クリアまでできなくする
        if (mainCharacter.transform.position.z >= _movement.EndPointZ)
        {
            snowBehaviour.transform.position += DeltaPos;
            mainCharacter.transform.position = new Vector3(0, 0, mainCharacter.transform.position.z);
            snowBehaviour.transform.position = new Vector3(0, 0, snowBehaviour.transform.position.z);
        }
        else
        {
            // プレイヤーと瞬間移動したテレポートと相殺しないようにチェックしてた時点の正面に移動した位置情報を入れる
            _prevPos = mainCharacter.transform.position;
            // 基準点到着フラグをtrueにする
            _movement.SetArrivedStandardPoint();
        }
        _movement.NeedleObject.transform.position = mainCharacter.transform.position;

        // Refreshed after the move, so OnUpdate's check against EndPointZ sees this value.
        CountSnowDistance();

        _prevPos = mainCharacter.transform.position;

    }

    private void CountSnowDistance()
    {
        // Only the z of the snow point is used; its x and y play no part in the distance check.
        _snowDistance = _movement.SnowPoint.transform.position.z;
    }

    #endregion

}
