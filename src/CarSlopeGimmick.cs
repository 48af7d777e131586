/*
 * Drives a car along one of several paths while the car takes blocks from its rider at a fixed
 * interval. Init picks the path, Board stores the rider and a stumble callback, and MoveStart then
 * runs two tweens side by side: one moves the car along the path and one calls Consume again and
 * again. If the car reaches the path's end first, Complete kills the consume loop. If the blocks
 * run out first, MoveStop kills the move tween, parks the car at the stumble point and stumbles
 * after a delay. Board must run before the first Consume, because Consume uses the rider and the
 * stumble callback.
 */
using DG.Tweening;
public class CarSlopeGimmick : BaseGimmick
{
    [field: UnityEngine.SerializeField]
    public GimmickSizeType GimmickSize { get; private set; }

    [field: UnityEngine.SerializeField]
    public UnityEngine.Transform CarTransform { get; private set; }

    [field: UnityEngine.SerializeField]
    public UnityEngine.Transform StumbleTransform { get; private set; }

    private UnityEngine.Vector3 _forward;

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

    public float distanceTravelled;

    private int _pathCreatorIndex;

    private float _dropTimeOrigin;

    private float _dropWaitOrigin;

    private DG.Tweening.Tween _movetween;

    private DG.Tweening.Tween _consumetween;

    public System.Action CompleteAction { get; set; }

    public override void Init(int charaId)
    {
        base.Init(charaId);
        // GimmickSize read as an int picks the path and is clamped to the list's last index; with
        // an empty list a PathCreator among the children is used instead, so the clamped index
        // goes unused.
        _pathCreatorIndex = UnityEngine.Mathf.Clamp((int)GimmickSize, 0, _pathCreators.Count - 1);
        _pathCreator = _pathCreators.Count > 0 ? _pathCreators[_pathCreatorIndex] : GetComponentInChildren<PathCreation.PathCreator>();
        _forward = transform.forward;
        // Resetting to zero makes the next MoveStart tween run from the start of the path.
        distanceTravelled = 0f;
    }

    public override void OnForcedClear()
    {
        base.OnForcedClear();
        _movetween?.Kill();
        _consumetween?.Kill();
        // The car jumps straight to the end, and Stop keeps that point from wrapping or bouncing
        // whatever end-of-path setting is serialized.
        distanceTravelled = _pathCreator.path.length;
        CarTransform.position = _pathCreator.path.GetPointAtDistance(distanceTravelled, PathCreation.EndOfPathInstruction.Stop);
        // Killing a tween does not fire its OnComplete, so Complete is called here directly to
        // finish and notify.
        Complete();
    }

    public void MoveStart(int count, int clearCount, float clearDuration, float aftorDuration, System.Action CompleteAction)
    {
        // Any earlier callback is replaced; the this qualifier is needed because the parameter has
        // the same name as the property.
        this.CompleteAction = CompleteAction;
        // count is how many blocks the car may take before it stops; clearCount is how many it
        // takes per tick, which ConsumeEnter can change later.
        _remainCount = count;
        _clearCount = clearCount;
        // The car runs the whole path in aftorDuration, clamped to the path's end.
        _movetween = DG.Tweening.DOTween.To(() => distanceTravelled, d =>
            {
                distanceTravelled = d;
                CarTransform.position = _pathCreator.path.GetPointAtDistance(distanceTravelled, _endOfPathInstruction);
            }, _pathCreator.path.length, aftorDuration)
            .SetEase(DG.Tweening.Ease.Linear)
            .SetLink(gameObject)
            .OnComplete(Complete);
        // Every clearDuration the car takes its blocks from the racer; with none left it stumbles.
        _consumetween = DG.Tweening.DOVirtual.DelayedCall(clearDuration, () => Consume(clearDuration)).SetLink(gameObject);
    }

    public void MoveStop(float clearDuration, System.Action Stumble)
    {
        _movetween?.Kill();
        _consumetween?.Kill();
        // The car jumps to the stumble point rather than staying where it was on the path.
        CarTransform.position = StumbleTransform.position;
        _smokeEffect.SetActive(true);
        // The delay is linked to the gameObject, so the stumble is dropped if the object is
        // destroyed first.
        DG.Tweening.DOVirtual.DelayedCall(clearDuration, () => Stumble?.Invoke()).SetLink(gameObject);
    }

    private void Complete()
    {
        // A car at its end takes no more blocks.
        _consumetween?.Kill();
        _isCompleted = true;
        CompleteAction?.Invoke();
    }

    // ---- The car slope as a ride ----

    private CharacterModel _rider;
    private int _remainCount;
    private int _clearCount;

    public override CharacterStateType RideState => CharacterStateType.CarSlope;

    public void SetAnimationState(int state)
    {
    }

    /// <summary>The state's phase sets how many blocks the car takes at a time.</summary>
    public void ConsumeEnter(int count, float value)
    {
        _clearCount = count;
    }

    protected override void Board(BaseState state)
    {
        _rider = state.Model;
        _rider.CurrentCarSlopeGimmick = this;
        var carSlopeState = state.GetComponent<CarSlopeState>();
        // The stumble is built now so that Consume can stop the car later without the state; it
        // plays the stumble and sends the racer on to the next field.
        _stumble = () =>
        {
            carSlopeState.StumbleAction();
            state.RunOnNextField();
        };
    }

    private System.Action _stumble;

    private void Consume(float clearDuration)
    {
        // Each tick takes at most _clearCount blocks and never more than remain; for count 5 and
        // clearCount 2, the ticks take 2, then 2, then 1, reaching 0 on the third tick.
        for (var i = 0; i < _clearCount && _remainCount > 0; i++)
        {
            _remainCount--;
            _rider.DecreaseBlockCount();
        }
        // At zero the car stops and no further tick is scheduled; a count of 0 stops on the first
        // tick without taking any blocks.
        if (_remainCount <= 0)
        {
            MoveStop(clearDuration, _stumble);
            return;
        }
        // The next tick is chained through the same field, so Complete and MoveStop kill whichever
        // tick is pending.
        _consumetween = DG.Tweening.DOVirtual.DelayedCall(clearDuration, () => Consume(clearDuration)).SetLink(gameObject);
    }
}
