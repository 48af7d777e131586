/*
 * Moves a racer riding a ship gimmick toward the model's target point. OnStart binds the gimmick,
 * records the start-to-target distance and reads the minimum and maximum speeds, and each OnUpdate
 * then animates, moves and checks arrival, in that order. Speed grows linearly from minimum to
 * maximum as the racer nears the target. A distance budget, split into one segment per whole
 * PowerGage unit, drains each frame, and each segment crossed consumes one unit. The ship is
 * finished, detached and moved far away when the count reaches zero or the racer comes within 1.5
 * units of the target; only the arrival case also flags completion.
 */
using Story.Service.Chara;
using UnityEngine;
using Cysharp.Threading.Tasks;

// 船の移動中に呼ばれる
public class ShipState : BaseState
{
    private float _makeDistance;

    private ShipGimmick _gimmick;

    private float moveSpeed => 1f;

    private float _moveShipSpeed;

    private float _minShipMoveSpeed;

    private float _maxShipMoveSpeed;

    private float _moveShipSpeedRate;

    private float _consumeDistance;

    private float _consumeDistanceParam;

    private int _consumeCount;

    private int _maxConsumeCount;

    private DG.Tweening.Sequence _completeSequence;
    public override void Init(StateArguments arg, CharacterStateType type)
    {
        base.Init(arg, type);
    }

    public override void OnStart()
    {
        Bind();
    }

    public override void OnUpdate(Vector2 dir)
    {
        Animate(dir);
        Move(dir);
        CheckPosition();
    }

    private void Bind()
    {
        _gimmick = arg.Model.CurrentShipGimmick;
        _gimmick.enabled = true;
        _gimmick.transform.LookAt(arg.Model.TargetPoint);

        // The start-to-target distance is both the denominator of the progress ratio in Move and
        // the starting consumption budget.
        _makeDistance = Vector3.Distance(_gimmick.transform.position, arg.Model.TargetPoint);

        _minShipMoveSpeed = _model.GetMovingSpeedAtGimmick("SHIP_MIN_SPEED");
        _maxShipMoveSpeed = _model.GetMovingSpeedAtGimmick("SHIP_MAX_SPEED");
        _moveShipSpeed = _minShipMoveSpeed;

        _consumeDistance = _makeDistance;
        // Segment length per unit: for example, a distance of 30 with ConsumptionAmount 3 gives
        // 10.
        _consumeDistanceParam = _consumeDistance / _gimmick.ConsumptionAmount;
        // The count starts at the floored gauge, so a gauge of 2.7 allows 2 consumptions.
        _consumeCount = Mathf.FloorToInt(arg.Model.PowerGage);
        _maxConsumeCount = Mathf.FloorToInt(arg.Model.PowerGage);


        arg.View.AttachShip(_gimmick.Transform);
        arg.Animator.Play(nameof(CharacterStateType.Ship));
    }

    private void Animate(Vector2 dir)
    {
        if (dir.magnitude < 0.1f)
        {
            BackWalk();
            return;
        }

        Walk();
    }

    private void Move(Vector2 dir)
    {
        // Stick y maps to world x and stick x to negative z, so input is rotated into the world
        // heading.
        var arrow = new Vector3(dir.y, 0f, dir.x * -1f);
        var body = new Vector3(dir.normalized.y, 0f, dir.normalized.x * -1f);

        if (arrow != Vector3.zero)
        {
            arg.Controller.transform.rotation = Quaternion.Slerp(
                arg.Controller.transform.rotation, Quaternion.LookRotation(arrow),
                10f * Time.deltaTime);
        }

        var vec = arg.Model.TargetPoint -
                  arg.Controller.transform.position;
        var nowDis = vec.magnitude;
        // progress is 1 - nowDis / _makeDistance, which is 0 at the start and 1 at the target: a
        // start distance of 20 and a current distance of 5 give 0.75. A racer farther away than
        // the start gives a negative value.
        var progress = (nowDis / _makeDistance - 1) * -1;

        // This lerps between the speeds: a minimum of 2, a maximum of 6 and progress 0.75 give 5.
        var speed = _minShipMoveSpeed + (progress * (_maxShipMoveSpeed - _minShipMoveSpeed));

        arg.Controller.Move(vec.normalized * speed * Time.deltaTime * _gimmick.Speed);
        arg.View.TurnView(body);

        var rate = _maxConsumeCount - _gimmick.ConsumptionAmount;
        // The gimmick still holds last frame's position, so this distance is how far the racer
        // moved this frame. It must run before the gimmick is snapped below.
        _consumeDistance -= (Vector3.Distance(arg.Controller.transform.position,
            _gimmick.transform.position) * (_moveShipSpeed + rate) * Time.deltaTime);
        _gimmick.transform.position = arg.Controller.transform.position;

        // With a segment length of 10 and a count of 3, units are consumed when the budget reaches
        // 20, 10 and 0. The second test stops the count from going below zero.
        if (_consumeDistance <= _consumeDistanceParam * (_consumeCount - 1) && (_consumeCount - 1) >= 0)
        {
            _consumeCount--;
            Consume();
        }


        // Running out finishes the ship without calling CompleteAction.
        if (_consumeCount == 0)
        {
            _gimmick.GimmickState.Finish();
            arg.Model.CurrentShipGimmick = null;
            _gimmick.transform.SetParent(_gimmick.InstanceParent);
            _gimmick.transform.position =
                new Vector3(Random.Range(-1500, 1500), Random.Range(1500f, 1500), Random.Range(-1500, 1500));
        }
    }

    private void CheckPosition()
    {
        var dist = Vector3.Distance(arg.Model.TargetPoint, arg.Controller.transform.position);

        if (dist < 1.5f)
        {
            // The racer is snapped to the target's x and z at height 0.
            arg.Controller.transform.position = new Vector3(arg.Model.TargetPoint.x, 0f,
                arg.Model.TargetPoint.z);
            _gimmick.GimmickState.Finish();
            arg.Model.CurrentShipGimmick = null;
            CompleteAction();
            _gimmick.transform.SetParent(_gimmick.InstanceParent);
            _gimmick.transform.position =
                new Vector3(Random.Range(-1500, 1500), Random.Range(1500f, 1500), Random.Range(-1500, 1500));
        }
    }

    /// <summary>
    /// Sets the global completion flag unless the ship is a submarine.
    /// </summary>
    public void CompleteAction()
    {
        if (IsSubmarine())
            return;

        InGameManager.Completed = true;
    }

    /// <summary>
    /// Submarines vibrate and play their own sound; other ships only play the ship sound.
    /// </summary>
    private void Consume()
    {
        if (IsSubmarine())
        {
            VibratorFactory.GetVibrator().PlayVibrate(VibrateType.Medium);
            SoundManager.Instance.Play(SEType.SubmarineConsume);
            return;
        }

        SoundManager.Instance.Play(SEType.ShipConsume);
    }
}
