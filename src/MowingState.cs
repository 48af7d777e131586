/*
 * Runs a mowing gimmick with the same distance-driven progress as the motorcycle ride, and logs an
 * analytics mission event when it starts. Each Move steps the rigidbody from input, and
 * CheckPosition turns every full unit of speed times frame time into a consume tick. A tick shows
 * the consume UI, fills the gimmick's gauge and vibrates until _maxConsumeCount ticks complete the
 * gimmick. Moves also pin X to a lane and probe ahead for a ReturnBox. CompleteAction resets the
 * counters, switches to MoveSpecialIdle and realigns the animator's yaw.
 */
using System.Linq;
using UnityEngine;
using UnityUtils;

public class MowingState : BaseState
{
    private float _consumeDistanceParam = 0;
    /// <summary>
    /// One consume tick is produced per this much accumulated speed times frame time.
    /// </summary>
    private float _consumeDistance = 1f;
    private int _consumeCount = 0;
    private int _maxConsumeCount = 4;
    private float _gimmickStartPosZ = 0;
    private MowingGimmick _gimmick;

    private float moveSpeed => Character.Status.MoveSpeed;
    
    public override void Init(StateArguments arg,CharacterStateType type)
    {
        base.Init(arg, type);
    }
    
    public override void OnStart()
    {
        // Logged on every OnStart, before Bind, so each entry into mowing records one event.
        Firebase.Analytics.FirebaseAnalytics.LogEvent(Firebase.Analytics.FirebaseAnalytics.EventJoinLevel
            , new Firebase.Analytics.Parameter("missions", "Todu_Mowing")
            , new Firebase.Analytics.Parameter("missions_total", 8));
            
        Bind();
    }
    
    public override void OnUpdate(Vector2 dir)
    {
        Move(dir);
        Animate(dir);
    }

    private void Bind()
    {
        // The gimmick is read from the model at start; Consume depends on it for the gauge and
        // completion.
        _gimmick = _model.CurrentMowingGimmick;
        _gimmickStartPosZ = Character.transform.position.z;
        // Resets the tick limit to 4 each time mowing begins.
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
        // Normalizing keeps diagonal input from moving faster. Zero input yields no displacement,
        // but CheckPosition still runs below.
        var moveTo = MainState.RootRigidbody.position + new Vector3(dir.x, 0, dir.y).normalized * speed * Time.fixedDeltaTime;

        if (dir != Vector2.zero)
            MainState.RootRigidbody.rotation = Quaternion.Slerp(MainState.RootRigidbody.rotation, Quaternion.LookRotation(new Vector3(dir.x, 0, dir.y)), .1f);

        MainState.RootRigidbody.position = moveTo;
        CheckPosition();
    }

    private void CheckPosition()
    {
        var speed = Character.Status.MoveSpeed;
        // Progress depends on MoveSpeed and time, not on displacement, so standing still still
        // counts toward ticks. At speed 4 and 0.025 s per frame, that is 0.1 per call and a tick
        // every ten calls.
        _consumeDistanceParam += (speed * Time.deltaTime);

        if (_consumeDistanceParam >= _consumeDistance)
        {
            // Any excess past the threshold is discarded, so ticks never come faster than one per
            // call.
            _consumeDistanceParam = 0;
            Consume();
        }
        
        ClampPosition();
        CheckReturn();
    }
    
    private void Consume()
    {
        // The count rises even when a UI lookup below fails and returns, which also skips this
        // tick's completion check.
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
        
        // With the default max of 4, the fourth tick finishes. CompleteAction resets counters and
        // changes state before the gimmick is completed and closed.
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
                // For example, with count 3 of 4 the gauge is 0.75, and 4 renderers give
                // colorIndex 3: three white and one black.
                var gauge = _gimmick.ProgressBar.Value = _consumeCount / (float)_maxConsumeCount;

                var rendererCount = spriteRenderers.Length;
                var colorIndex = Mathf.FloorToInt(((rendererCount) * gauge));
                for (var i = 0; i < rendererCount; i++)
                {
                    spriteRenderers[i].gameObject.SetActive(true);
                    spriteRenderers[i].color = i < colorIndex ? Color.white : Color.black;
                }
            }
            
            // Only ticks that do not finish the gimmick vibrate.
            VibratorFactory.GetVibrator().PlayVibrate(VibrateType.Heavy);
        }
    }

    private void ClampPosition()
    {
        // Pins X at -2.5 on every move, keeping the character on one lane while Y and Z are kept.
        var clampedPosition = new Vector3(-2.5f, transform.position.y, transform.position.z);
        MainState.RootRigidbody.position = clampedPosition;
        transform.position = clampedPosition;
    }

    private void CheckReturn()
    {
        // Probes one unit ahead and 0.75 up. A hit needs the ReturnBox tag and a MotorcycleGimmick
        // in the collider's parents.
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
    
    public void CompleteAction()
    {
        _consumeCount = 0;
        _consumeDistanceParam = 0;
        base.MainState.ChangeState(CharacterStateType.MoveSpecialIdle);
        // Gives the animator transform the root's Y Euler angle. X and Z are taken from the root
        // quaternion's raw x and z components, not its Euler angles.
        MainState.Animator.transform.rotation = Quaternion.Euler(new Vector3(MainState.RootTransform.rotation.x, MainState.RootTransform.rotation.eulerAngles.y, MainState.RootTransform.rotation.z));
    }
}
