/*
 * Runs a rideable ship. Board records the ship's parent, points the rider's model at the ship and
 * its end marker, wires completion to RunOnNextField and shows the speed effect. A forced clear
 * snaps the cat onto the ship and drives the ship to its end marker. MoveShip, MoveYStart and the
 * speed-effect methods handle forward movement, rising and visuals, and Complete hands control to
 * CompleteAction.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class ShipGimmick : BaseGimmick
{
    [field: SerializeField] public Transform ShipTransform { get; private set; }
    [field: SerializeField] public Transform ShipYTransform { get; private set; }
    [field: SerializeField] public Transform ShipEndTransform { get; private set; }
    [field: SerializeField] public Transform ShipLastTransform { get; private set; }
    [SerializeField] List<Renderer> _shipRenderers;
    [SerializeField] GameObject _speedEffect;
    public Action CompleteAction { get; set; }
    public float MachineryMoveCenterPosZ { get; private set; }
    Tween _yMoveTween;

    public override void Init(int charaId)
    {
        base.Init(charaId);
        MachineryMoveCenterPosZ = ShipTransform.position.z + 10;
    }
    public override void OnForcedClear()
    {
        this._isCompleted = true;
        PlayerCatBehaviour.ChangeBoardingState();
        var playerCat = PlayerCatBehaviour.GetComponent<PlayerCatMovement>();
        Transform target = ShipTransform.Find("CatBoardingPoint");
        // Without a clear state the cat goes to the world origin; either way its height is forced
        // to 9 before it is reset under the ship.
        Vector3 clearPos = !PlayerCatBehaviour.ClearState ? Vector3.zero : target.position;
        clearPos.y = 9;
        playerCat.ResetCatPosition(clearPos, ShipTransform);

        float remainDistance = ShipEndTransform.position.z - ShipTransform.position.z;
        MoveShip(Const.SHIP_MOVE_SPEED * 2);

        // Speed-based: the second argument is units per second, not seconds. The move is kept so
        // that it is killed once the ship reaches the end marker.
        Tween moveTween = null;
        moveTween = ShipTransform
           .DOMoveZ(ShipEndTransform.position.z, remainDistance / Const.MOWING_MOVE_SPEED * 3)
            .SetSpeedBased(true)
            .SetEase(Ease.Linear)
            .SetLink(gameObject)
            .OnUpdate(() =>
            {
                var speed = Const.SHIP_MOVE_SPEED * 4.5f;
                ShipLastTransform.Translate(Vector3.forward * Mathf.Min(speed * Time.deltaTime, speed * Time.deltaTime));

                // Checked each frame; the move ends on the first frame past the end, so Complete
                // fires once.
                if (ShipEndTransform.position.z <= ShipTransform.position.z)
                {
                    moveTween.Kill();
                    Complete();
                }
            });
    }

    public void MoveShip(float moveSpeed)
    {
        // DOKill removes the tweens targeting this transform, so a new move replaces an old one
        // instead of stacking on it.
        transform.DORestart();
        transform.DOKill();
        // Moves the root forward by ShipLastTransform's Z at moveSpeed: for a Z of 40 and a speed
        // of 8, the move lasts 5 seconds.
        transform.DOMoveZ(transform.position.z + ShipLastTransform.position.z, ShipLastTransform.position.z / moveSpeed)
            .SetEase(Ease.Linear)
            .OnUpdate(() =>
            {
                ShipLastTransform.DOLocalMoveZ(0, 2);
            })
            .SetLink(gameObject)
            .OnComplete(() =>
            {
                // Completion is reported here only while the player is not in the clear state.
                if (PlayerCatBehaviour.ClearState == false)
                    Complete();
            });
    }

    public void MoveYStart()
    {
        _yMoveTween.Complete();
        _yMoveTween.Kill();

        Vector3 endYPos = ShipTransform.position;
        endYPos.y = 9.5f;
        // Speed-based, so the second argument is units per second toward a Y of 9.5, not a
        // duration.
        _yMoveTween = ShipTransform.DOMoveY(endYPos.y, 10f / Const.SHIP_MOVE_SPEED * 3);
        _yMoveTween.SetSpeedBased(true).SetEase(Ease.Linear);
        _yMoveTween.SetLink(gameObject);
        
        foreach (Renderer shipRenderer in _shipRenderers)
        {
            List<Material> mats = new List<Material>(1);
            // Shared materials are edited, so the ShipPosition vector reaches every renderer that
            // uses them; it holds the ship's position lowered by 9.5 on Y.
            shipRenderer.GetSharedMaterials(mats);

            Vector3 MaterialUp = new Vector3(0, 9.5f, 0);
            var d = ShipTransform.position - MaterialUp;
            mats[0].SetVector("ShipPosition", d);
            mats[1].SetVector("ShipPosition", d);
        }
    }

    public void ShowSpeedEffect()
    {
        _speedEffect.SetActive(true);
    }

    public void HideSpeedEffect()
    {
        // Completing before killing snaps any rise to its end height instead of leaving it midway.
        _yMoveTween?.Complete();
        _yMoveTween?.Kill();
        _speedEffect.SetActive(false);
    }

    void Complete()
    {

        CompleteAction?.Invoke();
    }

    // ---- The ship as a ride ----

    public override CharacterStateType RideState => CharacterStateType.Ship;

    /// <summary>Scales the ship's speed.</summary>
    [field: SerializeField] public float Speed { get; private set; } = 1f;
    /// <summary>How many gauge units the crossing takes.</summary>
    [field: SerializeField] public int ConsumptionAmount { get; private set; } = 4;
    public Transform Transform => ShipTransform;
    /// <summary>Where the ship was placed; it goes back there when the ride ends.</summary>
    public Transform InstanceParent { get; private set; }
    /// <summary>The ship's own state: Finish ends the ride.</summary>
    public ShipGimmick GimmickState => this;

    /// <summary>
    /// Ends the ride: marks it completed, finishes any rise, hides the effect and passes control to
    /// CompleteAction.
    /// </summary>
    public void Finish()
    {
        _isCompleted = true;
        HideSpeedEffect();
        Complete();
    }

    protected override void Board(BaseState state)
    {
        InstanceParent = transform.parent;
        state.Model.CurrentShipGimmick = this;
        // The rider's target is the end marker, and finishing the crossing runs the rider on to
        // the next field.
        state.Model.TargetPoint = ShipEndTransform.position;
        CompleteAction = state.RunOnNextField;
        ShowSpeedEffect();
    }
}
