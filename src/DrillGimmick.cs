/// <summary>
/// Stage obstacle in which a drill machine moves along a road, breaks a row of walls and signals
/// completion.
/// </summary>
public class DrillGimmick : BaseGimmick
{
    [UnityEngine.SerializeField]
    private UnityEngine.Transform _roadRoot;

    /// <summary>
    /// The field: target serializes the backing field, so the inspector sets it while code cannot.
    /// </summary>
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

    /// <summary>
    /// Not serialized, so it is not set from the inspector and has a private setter.
    /// </summary>
    public float MaxPosZ { get; private set; }

    public float MachineryMoveCenterPosZ { get; private set; }

    public override void Init(int charaId)
    {
    }

    public override void OnForcedClear()
    {
    }

    public void MoveDrillMachinery()
    {
    }

    public void StopDrillMachinery()
    {
    }

    public void HideDrill()
    {
    }

    public void UpdateRoadLength()
    {
    }

    public void Complete()
    {
    }
}
