/*
 * Moves a racer each frame, either with its CharacterController or with its NavMeshAgent,
 * depending on whether the stage's current field is a floor. On floor fields the racer turns
 * toward the input direction and walks forward at a speed built from the model's stats, its level
 * and the game speed, and is then clamped to the stage boundary. On other fields the agent gets a
 * destination one frame's travel away, and the controller, if still enabled, is pushed toward it.
 * The class also gives the racer's states the course points, a lazily made needle child and
 * animator setters.
 */
using UnityEngine;
using UnityEngine.AI;

public class CharacterMovement
{
    private CharacterModel _model;
    private CharacterController _controller;
    private NavMeshAgent _agent;
    private Transform _transform;

    /// <summary>
    /// Sets how fast the racer turns toward the input each frame; set once by the constructor.
    /// </summary>
    private float _rotateSpeed;
    /// <summary>
    /// These defaults come back when a nav mesh destination returns inside the stage boundary; the
    /// slower value below replaces both while it is outside.
    /// </summary>
    private float _angularSpeed = 200;
    private float _acceleration = 20;
    private float _changingDirectionSpeedByNavMesh = 30;

    /// <summary>
    /// Set once a nav mesh destination falls outside the stage boundary and cleared only when a
    /// later one is back inside, so the slower values hold over the frames in between.
    /// </summary>
    private bool _shouldActivateNavMesh;
    private CharacterMovementType _movementType;
    
    private bool isStart = false;

    private float moveSpeed
    {
        get
        {
            // Monsters move 5.8 times faster: with a final speed of 2 and both rates at 1, a
            // monster gets 11.6 units per second and any other racer gets 2.
            var monsterCorrection = _model._characterType == CharacterType.Monster ? 5.8f : 1;
            return _model._finalSpeed * monsterCorrection * _model.CurrentLevel.SpeedRate * StageManager.Instance._gameSpeed;
        }
    }

    public void OnStart(Field field, float speedRate = 1)
    {
        _movementType = GetMovementType(field);
        _transform.position = field.Start;
    }

    public void OnEnd()
    {
        isStart = false;
    }
    public void Move(Vector2 dir, float speedRate = 1)
    {
        // The type is read again from the stage's current field on every call, so a field change
        // switches the mover on the next call.
        var movementType = GetMovementType(StageManager.Instance.CurrentField);
        if (movementType == CharacterMovementType.ByCharacterController)
        {
            if (!_controller.enabled)
            {
                // The agent is turned off before the controller is turned on, so this branch never
                // leaves both of them driving the racer.
                _agent.enabled = false;
                _controller.enabled = true;
            }

            SetRotation(dir);
            OnCharacterControllerMoving(speedRate);
        }
        else
        {
            if (!_agent.enabled)
            {
                _agent.enabled = true;
            }

            OnNavMeshMoving(speedRate);
        }
    }

    private CharacterMovementType GetMovementType(Field field)
    {
        return field.IsFloor ? CharacterMovementType.ByCharacterController : CharacterMovementType.ByNavMeshAgent;
    }

    private void SetRotation(Vector2 dir)
    {
        var dirNoY = new Vector3(dir.x, 0, dir.y);
        // Each frame covers a fraction of the remaining turn: with a rotate speed of 10 and a 0.02
        // s frame, that is 20 percent.
        _transform.rotation = Quaternion.Slerp(_transform.rotation, Quaternion.LookRotation(dirNoY), _rotateSpeed * Time.deltaTime);
    }

    private void OnCharacterControllerMoving(float speedRate)
    {
        // SimpleMove applies gravity and takes a per-second velocity.
        _controller.SimpleMove(_model.Forward * moveSpeed * speedRate);
        // The boundary is applied after the move, so the racer never ends a frame outside it on
        // floor fields.
        ClampPosition();
    }

    private void OnNavMeshMoving(float speedRate)
    {
        // A new destination is set only while the agent stands on the nav mesh; the controller
        // push below runs either way.
        if (_agent.isOnNavMesh)
        {
            var dirToStageCenter = StageManager.Instance.CurrentField.CenterTransform.position - _transform.position;
            OnNavMeshDestination(new Vector2(dirToStageCenter.x, dirToStageCenter.z), speedRate);
        }

        MoveNavMeshDestination();
    }

    private void OnNavMeshDestination(Vector2 dir, float speedRate)
    {
        // The vector to the center is negated, so the destination lies on the far side of the
        // racer from the field's center, one frame's travel away.
        var dirNoY = new Vector3(-dir.x, 0, -dir.y).normalized;
        var newPosition = _transform.position + dirNoY * AdjustMovingSpeed(speedRate);

        if (!_shouldActivateNavMesh && !StageBoundary.IsWithinRange(newPosition))
        {
            _shouldActivateNavMesh = true;
        }

        if (_shouldActivateNavMesh)
        {
            _angularSpeed = _changingDirectionSpeedByNavMesh;
            _acceleration = _changingDirectionSpeedByNavMesh;

            // Once a candidate destination is back inside the boundary, the flag clears and the
            // default angular speed and acceleration return.
            if (StageBoundary.IsWithinRange(newPosition))
            {
                _shouldActivateNavMesh = false;
                _angularSpeed = 200;
                _acceleration = 20;
            }
        }

        _agent.SetDestination(newPosition);
    }

    private void MoveNavMeshDestination()
    {
        var dirToDestination = _agent.destination - _transform.position;
        dirToDestination = new Vector3(dirToDestination.x, 0, dirToDestination.z).normalized;

        var movementType = GetMovementType(StageManager.Instance.CurrentField);
        // Pushes only when the controller is still on, the destination differs from the racer's
        // spot in X and Z, and the field is not a floor.
        if (_controller.enabled && dirToDestination.sqrMagnitude > 0 && movementType == CharacterMovementType.ByNavMeshAgent)
        {
            // SimpleMove takes a per-second velocity and scales it by the frame time itself.
            _controller.SimpleMove(dirToDestination * _agent.speed);
        }
    }

    private void ClampPosition()
    {
        // Only X and Z are bounded and Y is left as it is; for example, x 12 with a maxX of 10
        // becomes 10.
        _transform.position = new Vector3(Mathf.Clamp(_transform.position.x, StageBoundary.minX, StageBoundary.maxX),
            _transform.position.y, Mathf.Clamp(_transform.position.z, StageBoundary.minZ, StageBoundary.maxZ));
    }

    private float AdjustMovingSpeed(float speedRate)
    {
        // Gives the distance for one frame: a move speed of 10 at rate 1 in a 0.02 s frame gives
        // 0.2 units.
        return moveSpeed * speedRate * Time.deltaTime;
    }

    public CharacterMovement(CharacterModel model, CharacterController controller, NavMeshAgent agent, Transform transform, float rotateSpeed)
    {
        _model = model;
        _controller = controller;
        _agent = agent;
        _transform = transform;
        _rotateSpeed = rotateSpeed;
        // Records the starting X once, at construction; it does not follow later moves.
        InitSnowPointX = transform.position.x;
    }

    // ---- Points of the run that the states read ----

    /// <summary>The end of the course: the far end of the stage's last field.</summary>
    public float EndPointZ => StageManager.Instance.FieldList[StageManager.Instance.FieldList.Count - 1].MaxZ;
    /// <summary>The racer's own point, which its followers (snow, needles) are put at.</summary>
    public Transform SnowPoint => _transform;
    /// <summary>The needles the racer turns into in a needle trap, which follow the racer.</summary>
    public GameObject NeedleObject => _needleObject != null ? _needleObject : (_needleObject = CreateNeedleObject());
    private GameObject _needleObject;

    /// <summary>
    /// Made on the first read of NeedleObject as an empty child at the racer's local origin, then
    /// reused.
    /// </summary>
    private GameObject CreateNeedleObject()
    {
        var needle = new GameObject("NeedleObject");
        needle.transform.SetParent(_transform, false);
        return needle;
    }

    /// <summary>Picks the racer's animation by number.</summary>
    public void SetAnimationNumber(int number)
    {
        _transform.GetComponent<CharacterAnimator>().SetFloat("AnimationNumber", number);
    }
    public float InitSnowPointX { get; private set; }
    public int OnlyId => _model.CharacterID;

    /// <summary>Sets a float of the racer's animator.</summary>
    public void SetFloat(string name, float value)
    {
        _transform.GetComponent<CharacterAnimator>().SetFloat(name, value);
    }

    public void SetArrivedStandardPoint()
    {
    }

    /// <summary>The racer is past the end of the course.</summary>
    public bool IsOverSnowPointInZAxis()
    {
        // Reads the last field's MaxZ on each call, so it uses the stage's field list as it is at
        // that moment.
        return _transform.position.z > EndPointZ;
    }
}
