/*
 * Drives the Gondora character while this state is active: OnStart calls Bind, which resets
 * carrying and installs a trigger handler on the carrier, and each OnUpdate moves the body and
 * sets the animator. Touching a Warehouse trigger switches to carrying, where Move ignores input
 * and Carry pushes the body forward at a sixth of the speed captured at that moment. Carrying ends
 * when Carry's obstacle check reports a Warehouse collider ahead. Animation still follows the raw
 * input in either mode.
 */
using System.Linq;
using Firebase.Analytics;
using UnityEngine;

public class GondoraState : BaseState
{
    /// <summary>
    /// Read from the model on every access, so the state always acts on whichever Gondora the model
    /// currently holds.
    /// </summary>
    private Gondora _gondora => _model.CurrentGondora;
    
    private bool _isCarrying;
    private float _carrySpeed;

    private float moveSpeed => _gondora.Status.MoveSpeed;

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
        // Cleared on each start so a carry left unfinished by an earlier run does not carry over.
        _isCarrying = false;
        _gondora.Carrier.Bind(
            onEnter: other =>
            {
                if (other.CompareTag("Warehouse"))
                {
                    Firebase.Analytics.FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventJoinLevel
                        , new Parameter("missions", "Gondora_Warehouse")
                        , new Parameter("missions_total", 5));
                    _isCarrying = true;
                    // The speed is captured once here, so later changes to MoveSpeed do not alter
                    // an ongoing carry.
                    _carrySpeed = _gondora.Status.MoveSpeed;
                }

                if (other.CompareTag("Something"))
                {
                    _gondora.Carrier.OnTriggerEnterCollider();
                }
            }
        );
    }

    private void Move(Vector2 dir)
    {
        // While carrying, the input direction is not used for movement or rotation.
        if (_isCarrying)
        {
            Carry();
            return;
        }

        var speed = _gondora.Status.MoveSpeed;
        // Normalizing keeps diagonal input as fast as straight input; zero input gives a zero
        // vector and no movement.
        var moveTo =
            base.MainState.RootRigidbody.position +
            new Vector3(dir.x, 0, dir.y).normalized * speed * Time.fixedDeltaTime;

        // Each update turns 10% of the way toward the input direction, so turning eases in over
        // several frames; the check avoids LookRotation on a zero vector.
        if (dir != Vector2.zero)
            base.MainState.RootRigidbody.rotation = Quaternion.Slerp(base.MainState.RootRigidbody.rotation,
                Quaternion.LookRotation(new Vector3(dir.x, 0, dir.y)), .1f);

        base.MainState.RootRigidbody.position = moveTo;
    }

    private void Animate(Vector2 dir)
    {
        _gondora.Animator.Animator.SetFloat("Move", dir == Vector2.zero ? 0f : 1f);
    }

    private void Carry()
    {
        // Probes a point 0.75 units in front of the Gondora; the callback clears _isCarrying when
        // any reported collider is tagged Warehouse.
        _gondora.Status
                .PlayerStatus
                .PartialObstacleCheck(
                    _gondora.transform.position + _gondora.transform.forward * .75f,
                    new Vector3(.5f, .5f, .5f),
                    _gondora.transform.forward,
                    colliders => 
                        colliders.Any(c =>
            {
                if (!c.CompareTag("Warehouse")) return false;
                _isCarrying = false;
                return true;
            }));

        // For example, a captured speed of 6 gives 1 unit per second along the root's facing.
        var speed = _carrySpeed / 6f;
        var moveTo = base.MainState.RootRigidbody.position + base.MainState.RootTransform.forward * speed * Time.fixedDeltaTime;
        base.MainState.RootRigidbody.position = moveTo;
    }
}
