/*
 * Runs a motorcycle gimmick while the character rides it. Every Move steps the rigidbody from
 * input, then CheckPosition adds speed times frame time to a distance counter. Every full unit
 * becomes one consume tick, which shows the consume UI and fills the gimmick's gauge. After
 * _maxConsumeCount ticks the state finishes and closes the gimmick. Each move also pins X to a
 * fixed lane and probes ahead for a ReturnBox, which ends the state early. CompleteAction resets
 * both counters and returns to Normal.
 */
using System.Linq;
using UnityEngine;
using UnityUtils;

public class MotorcycleState : BaseState
{
    private float _consumeDistanceParam = 0;
    /// <summary>
    /// Distance, in the same units as MoveSpeed times seconds, that produces one consume tick.
    /// </summary>
    private float _consumeDistance = 1f;
    private int _consumeCount = 0;
    private int _maxConsumeCount = 4;
    private float _gimmickStartPosZ = 0;
    private MotorcycleGimmick _gimmick;

    private float moveSpeed => Character.Status.MoveSpeed;
    
    public override void Init(StateArguments arg,CharacterStateType type)
    {
        base.Init(arg, type);
    }
    
    public override void OnStart()
    {
        Bind();
    }
    
    public override void OnUpdate(Vector2 dir)
    {
        Move(dir);
        Animate(dir);
    }

    private void Bind()
    {
        // Picks up the gimmick the model holds at start time; Consume later reads it for the gauge
        // and completion.
        _gimmick = _model.CurrentMotorcycleGimmick;
        _gimmickStartPosZ = Character.transform.position.z;
        // Reset on each start, so the tick limit is always 4 when riding begins.
        _maxConsumeCount = 4;
    }
    
    private void Animate(Vector2 dir)
    {
        if (dir == Vector2.zero)
        {
            Character.Animator.Animator.SetTrigger("Idle");
        }
        else
        {
            Character.Animator.Animator.SetTrigger("Accel");
        }
    }

    private void Move(Vector2 dir)
    {
        var speed = Character.Status.MoveSpeed;
        var moveTo = MainState.RootRigidbody.position + new Vector3(dir.x, 0, dir.y).normalized * speed * Time.fixedDeltaTime;

        // Rotation eases 10% toward the input per update; zero input keeps the current facing.
        if (dir != Vector2.zero)
            MainState.RootRigidbody.rotation = Quaternion.Slerp(MainState.RootRigidbody.rotation, Quaternion.LookRotation(new Vector3(dir.x, 0, dir.y)), .1f);

        MainState.RootRigidbody.position = moveTo;
        CheckPosition();
    }

    private void CheckPosition()
    {
        var speed = Character.Status.MoveSpeed;
        // This uses MoveSpeed, not the distance actually moved, so the counter grows even with
        // zero input. For example, speed 5 and a frame of 0.02 s add 0.1, which is ten calls per
        // tick.
        _consumeDistanceParam += (speed * Time.deltaTime);
        
        if (_consumeDistanceParam >= _consumeDistance)
        {
            // Reset to zero rather than reduced by _consumeDistance, so any overshoot past the
            // threshold is dropped.
            _consumeDistanceParam = 0;

            Consume();
        }
        
        ClampPosition();
        CheckReturn();
    }
    
    private void Consume()
    {
        // The count rises before the UI lookups, so if either lookup returns early the tick still
        // counts but the completion check is skipped.
        _consumeCount++;
        var uiGameObject = MainState.GamePlayInitializer.GameInstanceGroupObject
                .WithComponentInChildren<UI_GamePlay>();

        if (!uiGameObject)
        {
            Debug.LogWarning("Please set warehouse canvas as a child of game play object");
            return;
        }

        var uiObject = uiGameObject.gameObject.WithComponentInChildren<UI_Gimmick_Consume>();
        if (!uiObject)
        {
            Debug.LogWarning("Please set consume canvas in using UI_GamePlay");
            return;
        }

        uiObject.Show(Character.transform, true);
        
        // CompleteAction runs first, resetting counters and switching state, and then the gimmick
        // is completed and closed.
        if (_consumeCount >= _maxConsumeCount)
        {
            CompleteAction();
            if (_gimmick)
            {
                _gimmick.Complete();
                _gimmick.Close();
            }
        }
        else
        {
            var spriteRenderers = _gimmick.transform.WithAllComponents<SpriteRenderer>();

            if (spriteRenderers.Length > 0)
            {
                // The gauge is count over max. With count 2 of 4 and 6 renderers, gauge is 0.5 and
                // colorIndex is floor(3) = 3, so renderers 0 to 2 turn white and 3 to 5 turn
                // black.
                var gauge = _gimmick.ProgressBar.Value = _consumeCount / (float)_maxConsumeCount;
                
                var rendererCount = spriteRenderers.Length;
                var colorIndex = Mathf.FloorToInt(((rendererCount) * gauge));
                for (var i = 0; i < rendererCount; i++)
                {
                    spriteRenderers[i].gameObject.SetActive(true);
                    spriteRenderers[i].color = i < colorIndex ? Color.white : Color.black;
                }
            }

            VibratorFactory.GetVibrator().PlayVibrate(VibrateType.Heavy);
        }
    }

    private void ClampPosition()
    {
        // X is forced to -2.5 after every move, so only Y and Z keep the movement from input.
        var clampedPosition = new Vector3(-2.5f, transform.position.y, transform.position.z);
        MainState.RootRigidbody.position = clampedPosition;
        transform.position = clampedPosition;
    }

    private void CheckReturn()
    {
        // Probes a point one unit ahead and 0.75 up. Only a collider tagged ReturnBox with a
        // MotorcycleGimmick in its parents ends the ride.
        Character.Status
                .PlayerStatus
                .PartialObstacleCheck(
                    Character.transform.position + Character.transform.forward + Character.transform.up * 0.75f,
                    new Vector3(.5f, .5f, 1.5f),
                    Character.transform.forward,
                    colliders => 
                        colliders.Any(c =>
            {
                var gimmick = c.GetComponentInParent<MotorcycleGimmick>();
                if (!gimmick || !c.CompareTag("ReturnBox")) return false;
                Debug.LogWarning("Motorcycle Stop");
                CompleteAction();
                return true;
            }));
    }
    
    /// <summary>
    /// Public, so callers outside this state can end the ride the same way. It clears progress so
    /// the next ride starts from zero.
    /// </summary>
    public void CompleteAction()
    {
        _consumeCount = 0;
        _consumeDistanceParam = 0;
        base.MainState.ChangeState(CharacterStateType.Normal);
    }
}
