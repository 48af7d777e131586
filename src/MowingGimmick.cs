using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
/// <summary>
/// Mowing obstacle: a machine rolls forward in 10-unit steps, halts past MaxPosZ, then sinks;
/// CompleteAction fires once the machine reaches MowingEndTransform after a forced clear.
/// </summary>
public class MowingGimmick : BaseGimmick
{
  [SerializeField] Transform _roadRoot;
  [field: SerializeField] public Transform MowingMachineryTransform { get; private set; }
  [field: SerializeField] public Transform SawTransform { get; private set; }
  [field: SerializeField] public Transform MowingEndTransform { get; private set; }
  [field: SerializeField] public ObstacleWall LastObstacleWall { get; private set; }
  [SerializeField] List<ObstacleWall> _obstacleWalls;

  private Tween _mowingMachineryTween;
  private Tween _mowingTween;

  public Action CompleteAction { get; set; }
  public float MaxPosZ { get; private set; }
  public float MachineryMoveCenterPosZ { get; private set; }

  public override void Init(int charaId)
  {
    base.Init(charaId);
    // Midpoint of the first step; MoveMowingMachinery compares MaxPosZ against it to pick the
    // look-at target.
    MachineryMoveCenterPosZ = MowingMachineryTransform.position.z + 10;
    // Relative move: the road root shifts +10 on Z over 2 seconds regardless of its start
    // position.
    _roadRoot.DOMoveZ(10, 2).SetRelative().SetEase(Ease.Linear).SetLink(_roadRoot.gameObject);
  }

  public override void OnForcedClear()
  {
    _mowingTween?.Kill();
    MoveMowingMachinery();

    // Measured before MaxPosZ is raised, so it reflects the saw's current gap to the end marker.
    float remainDistance = MowingEndTransform.position.z - SawTransform.position.z;

    // Raising the cap to the last wall lets the step tween run on instead of stopping at an
    // earlier wall.
    MaxPosZ = LastObstacleWall.transform.position.z;

    MoveMowingMachinery();

    // To the end marker, taking three times as long as the remaining distance does at
    // MOWING_MOVE_SPEED; kept so that it is killed once the machine gets there.
    _mowingTween = MowingMachineryTransform.DOMoveZ(MowingEndTransform.position.z, remainDistance / Const.MOWING_MOVE_SPEED * 3)
        .SetEase(Ease.Linear)
        .SetLink(gameObject)
        .OnUpdate(() =>
        {
          MowingMachineryTransform.DOLookAt(MowingEndTransform.position, 2).SetEase(Ease.Linear);

          // Completion is checked every frame, so it depends on the machine actually passing the
          // end marker's Z; the move ends there, so it completes once.
          if (MowingEndTransform.position.z <= MowingMachineryTransform.position.z)
          {
            _mowingTween.Kill();
            StopMowingMachinery();
            Complete();
          }
        });

  }

  public void MoveMowingMachinery()
  {
    // A new step starts only when none is running, so repeated calls never stack tweens; a step
    // killed on completion or by the stop counts as ended.
    if (_mowingMachineryTween == null || !_mowingMachineryTween.IsActive() || _mowingMachineryTween.IsComplete())
    {
      _mowingMachineryTween = MowingMachineryTransform.DOMoveZ(10, 10)
         .SetEase(Ease.Linear)
         .SetRelative()
         .OnUpdate(() =>
         {
           // Crossing MaxPosZ ends the step early and sinks the machine.
           if (MowingMachineryTransform.position.z > MaxPosZ)
             StopMowingMachinery();
         })
         .OnStart(() =>
         {
           MowingMachineryTransform.DOLookAt(MaxPosZ >= MachineryMoveCenterPosZ ? LastObstacleWall.transform.position : MowingEndTransform.position, 2)
               .SetEase(Ease.Linear);
         })
         .SetLink(_roadRoot.gameObject);
    }
  }
  public void StopMowingMachinery()
  {
    _mowingMachineryTween?.Kill();
    HideMowing();
  }
  public void HideMowing()
  {
    Sequence seq = DOTween.Sequence();

    // Target is one unit below the road root, not relative to the current position.
    Vector3 dist = _roadRoot.position + new Vector3(0, -1, 0);
    seq.Append(SafeInfo.transform.DOMove(dist, 1f))
        .SetLink(_roadRoot.gameObject)
        .OnComplete(() =>
        {
          // Deactivation happens only after the one-second sink finishes.
          gameObject.SetActive(false);
        });
  }
  public void UpdateRoadLength()
  {
    Transform groundTransform = _grounds[0].BackWallTransform;
    Transform targetTransform = MowingMachineryTransform;

    if (_obstacleWalls[2] != null)
      targetTransform = _obstacleWalls[2].transform;

    // Rounded Z distance from the first ground's back wall to the third wall, or to the machine
    // when that wall slot is null.
    RoadLength = Mathf.RoundToInt(targetTransform.position.z - groundTransform.position.z);
  }
  public void Complete()
  {
    CompleteAction?.Invoke();
  }

  // ---- The mower as a ride ----

  public override CharacterStateType RideState => CharacterStateType.Mowing;

  /// <summary>The mower starts when its racer boards; its completion sends the racer on.</summary>
  protected override void Board(BaseState state)
  {
    state.Model.CurrentMowingGimmick = this;
    CompleteAction = state.RunOnNextField;
    MaxPosZ = LastObstacleWall.transform.position.z;
    MoveMowingMachinery();
  }
}
