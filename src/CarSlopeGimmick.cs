/// <summary>
/// Stage obstacle in which a car runs down a slope along one of several set paths, then completes
/// or stumbles.
/// </summary>
public class CarSlopeGimmick : BaseGimmick
{
    /// <summary>
    /// The field: target makes Unity serialize the backing field, so the value comes from the
    /// inspector while the setter stays private.
    /// </summary>
    [field: UnityEngine.SerializeField]
    public GimmickSizeType GimmickSize { get; private set; }

    [field: UnityEngine.SerializeField]
    public UnityEngine.Transform CarTransform { get; private set; }

    [field: UnityEngine.SerializeField]
    public UnityEngine.Transform StumbleTransform { get; private set; }

    private UnityEngine.Vector3 _forward;

    /// <summary>
    /// Not serialized, so Unity never fills it from the inspector.
    /// </summary>
    private PathCreation.PathCreator _pathCreator;

    [UnityEngine.SerializeField]
    private System.Collections.Generic.List<PathCreation.PathCreator> _pathCreators;

    [UnityEngine.SerializeField]
    private PathCreation.EndOfPathInstruction _endOfPathInstruction;

    [UnityEngine.SerializeField]
    private UnityEngine.GameObject _smokeEffect;

    [UnityEngine.SerializeField]
    private UnityEngine.Transform _jumpTransform;

    [UnityEngine.SerializeField]
    private System.Collections.Generic.List<UnityEngine.Renderer> _carRenderers;

    [UnityEngine.SerializeField]
    private UnityEngine.Renderer _roadMiniRenderer;

    [UnityEngine.SerializeField]
    private UnityEngine.Renderer _roadBeforRenderer;

    [UnityEngine.SerializeField]
    private UnityEngine.Renderer _roadAftorRenderer;

    /// <summary>
    /// Public, so Unity serializes it and shows it in the inspector.
    /// </summary>
    public float distanceTravelled;

    private int _pathCreatorIndex;

    private float _dropTimeOrigin;

    private float _dropWaitOrigin;

    private DG.Tweening.Tween _movetween;

    private DG.Tweening.Tween _consumetween;

    public System.Action CompleteAction { get; set; }

    public override void Init(int charaId)
    {
    }

    public override void OnForcedClear()
    {
    }

    /// <summary>
    /// Inside this method the parameter CompleteAction hides the property of the same name, so the
    /// property must be reached through this.
    /// </summary>
    public void MoveStart(int count, int clearCount, float clearDuration, float aftorDuration, System.Action CompleteAction)
    {
    }

    public void MoveStop(float clearDuration, System.Action Stumble)
    {
    }

    private void Complete()
    {
    }
}
