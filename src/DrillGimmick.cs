/*
 * Runs a drilling machine along the road in z to an end point, sinking each obstacle wall as the
 * machine passes it. Init records the reference z positions and the road length. Board hands the
 * rider's DrillState completion callback to this gimmick, and Animate starts the move. The move
 * tween checks the walls on every update and, when it finishes, runs End, which stops the tweens,
 * hides the bit, marks completion and calls the callback. OnForcedClear takes the same ending at
 * once, after placing the machine at the end point.
 */
using DG.Tweening;
public class DrillGimmick : BaseGimmick
{
    [UnityEngine.SerializeField]
    private UnityEngine.Transform _roadRoot;

    [field: UnityEngine.SerializeField]
    public UnityEngine.Transform DrillMachineryTransform { get; private set; }

    [field: UnityEngine.SerializeField]
    public UnityEngine.Transform DrillTransform { get; private set; }

    [field: UnityEngine.SerializeField]
    public UnityEngine.Transform DrillEndTransform { get; private set; }

    [field: UnityEngine.SerializeField]
    public ObstacleWall LastObstacleWall { get; private set; }

    [UnityEngine.SerializeField]
    private System.Collections.Generic.List<ObstacleWall> _obstacleWalls;

    private DG.Tweening.Tween _drillMachineryTween;

    private DG.Tweening.Tween _drillTween;

    public System.Action CompleteAction { get; set; }

    public float MaxPosZ { get; private set; }

    public float MachineryMoveCenterPosZ { get; private set; }

    public override void Init(int charaId)
    {
        base.Init(charaId);
        MachineryMoveCenterPosZ = DrillMachineryTransform.position.z + 10;
        // The machine drills up to the last wall, then on to the end point.
        MaxPosZ = LastObstacleWall != null ? LastObstacleWall.transform.position.z : DrillEndTransform.position.z;
        IsEnd = false;
        UpdateRoadLength();
    }

    public override void OnForcedClear()
    {
        base.OnForcedClear();
        StopDrillMachinery();
        // Placing the machine at the end first lets BreakWalls catch every wall up to the end
        // point, since the killed tween runs no more of its update calls.
        DrillMachineryTransform.position = DrillEndTransform.position;
        BreakWalls();
        End();
    }

    /// <summary>The machine drills along the road to the end point, breaking the walls it reaches.</summary>
    public void MoveDrillMachinery()
    {
        // The tween field is never cleared, so once the move has started, later calls do nothing,
        // even after StopDrillMachinery.
        if (_drillMachineryTween != null) return;
        // The duration is the distance divided by a constant speed, so the machine keeps the same
        // pace wherever it starts, and the bit turns over the same time.
        var distance = DrillEndTransform.position.z - DrillMachineryTransform.position.z;
        _drillMachineryTween = DrillMachineryTransform.DOMoveZ(DrillEndTransform.position.z, distance / Const.MOWING_MOVE_SPEED)
            .SetEase(DG.Tweening.Ease.Linear)
            .SetLink(gameObject)
            .OnUpdate(BreakWalls)
            .OnComplete(End);
        _drillTween = DrillTransform.DOLocalRotate(new UnityEngine.Vector3(0f, 0f, 360f), distance / Const.MOWING_MOVE_SPEED).SetLink(gameObject);
    }

    public void StopDrillMachinery()
    {
        _drillMachineryTween?.Kill();
        _drillTween?.Kill();
    }

    public void HideDrill()
    {
        DrillTransform.gameObject.SetActive(false);
    }

    public void UpdateRoadLength()
    {
        var start = _grounds.Count > 0 ? _grounds[0].BackWallTransform : _roadRoot;
        // The length is rounded to whole units: an end at z 120 and a start at z 20.4 give 99.6,
        // stored as 100.
        RoadLength = UnityEngine.Mathf.RoundToInt(DrillEndTransform.position.z - start.position.z);
    }

    public void Complete()
    {
        CompleteAction?.Invoke();
    }

    // ---- What the drill state asks of its ride ----

    public override CharacterStateType RideState => CharacterStateType.Drill;
    /// <summary>The sound of the drill hitting a wall.</summary>
    public string SE => "Drill";
    /// <summary>The machine has reached the end point.</summary>
    public bool IsEnd { get; private set; }

    /// <summary>The drill bit lines up with its machine.</summary>
    public void Adjust()
    {
        DrillTransform.position = DrillMachineryTransform.position;
    }

    /// <summary>The machine runs while its racer rides.</summary>
    public void Animate()
    {
        MoveDrillMachinery();
    }

    protected override void Board(BaseState state)
    {
        state.Model.CurrentDrillGimmick = this;
        // The callback comes from the rider's DrillState, so End reports back to that state.
        CompleteAction = state.GetComponent<DrillState>().CompleteAction;
    }

    private readonly System.Collections.Generic.HashSet<ObstacleWall> _brokenWalls = new System.Collections.Generic.HashSet<ObstacleWall>();

    // Walls the machine has reached sink.
    private void BreakWalls()
    {
        // Loops over a copy of the list with the last wall appended so that wall is checked too; a
        // wall breaks once its z is at or behind the machine's z.
        foreach (var wall in new System.Collections.Generic.List<ObstacleWall>(_obstacleWalls) { LastObstacleWall })
        {
            // The set keeps each wall from being destroyed again on later updates.
            if (!_brokenWalls.Contains(wall) && wall.transform.position.z <= DrillMachineryTransform.position.z)
            {
                _brokenWalls.Add(wall);
                wall.Destruction();
            }
        }
    }

    private void End()
    {
        // IsEnd lets the drill state see that the machine has arrived.
        IsEnd = true;
        StopDrillMachinery();
        HideDrill();
        _isCompleted = true;
        Complete();
    }
}
