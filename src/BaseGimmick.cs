using System.Collections.Generic;
using UniRx;
using UnityEngine;

/// <summary>
/// Base of the ride-on gimmicks placed on a field: the racer it serves, its completion and the
/// hooks the states call.
/// </summary>
public class BaseGimmick : MonoBehaviour
{
    [field: SerializeField]
    public GimmickType GimmickType { get; private set; }

    /// <summary>The object the gimmick hides or sinks when it is done.</summary>
    [field: SerializeField]
    public Transform SafeInfo { get; private set; }

    /// <summary>The ground pieces under the gimmick's road.</summary>
    [SerializeField]
    protected List<GimmickGround> _grounds = new List<GimmickGround>();

    protected bool _isCompleted;

    public int CharacterID { get; private set; }

    /// <summary>The rider's boarding behaviour (the ship gimmick reads it).</summary>
    public PlayerCatBehaviour PlayerCatBehaviour { get; set; }

    /// <summary>Length of the road the gimmick carries a racer along.</summary>
    public int RoadLength { get; protected set; }

    public bool IsCompleted => _isCompleted;

    public virtual void Init(int charaId)
    {
        CharacterID = charaId;
        _isCompleted = false;
    }

    /// <summary>Ends the gimmick at once, as if the racer had cleared it.</summary>
    public virtual void OnForcedClear()
    {
        _isCompleted = true;
    }

    /// <summary>
    /// What the gimmick does when a racer's state enters it. A ride: the racer gets its own copy
    /// of the gimmick, which it rides in the ride's state.
    /// </summary>
    public virtual void Action(BaseState state)
    {
        if (RideState == CharacterStateType.None) return;
        var model = state.Model;
        var ride = Instantiate(this, transform.parent);
        ride.name = name + "_" + model.CharacterID;
        ride._isRide = true;
        ride.Init(model.CharacterID);
        model.MyGimmickList ??= new List<BaseGimmick>();
        model.MyGimmickList.Add(ride);
        model.CurrentGimmick = ride;
        ride.Board(state);
        model.SetState(RideState);
    }

    /// <summary>The state a racer rides this gimmick in; None for a gimmick that is no ride.</summary>
    public virtual CharacterStateType RideState => CharacterStateType.None;

    /// <summary>The racer's copy takes its racer on board (its Current gimmick and completion).</summary>
    protected virtual void Board(BaseState state)
    {
    }

    private bool _isRide;

    /// <summary>A racer running into the gimmick reaches it.</summary>
    private void OnTriggerEnter(Collider other)
    {
        if (_isRide) return;
        var presenter = other.GetComponent<CharacterPresenter>();
        if (presenter == null || presenter.Model == null) return;
        if (presenter.Model.GetCurrentType() != CharacterStateType.Normal) return;
        ((BaseState)presenter.Model.CurrentState).ReachGimmick(this);
    }

    /// <summary>The ride's own figure takes a state: once idle, the ride is done.</summary>
    public void SetCharacterState(CharacterStateType type)
    {
        if (type == CharacterStateType.MoveSpecialIdle) _isCompleted = true;
    }

    /// <summary>A field gimmick ends its field: entering it moves the racer on to the next field.</summary>
    public virtual bool IsFieldGimmick()
    {
        // A ride moves its racer on to the next field itself, when the ride is over.
        return RideState == CharacterStateType.None;
    }

    public virtual bool CanGoal(CharacterStateType type)
    {
        return _isCompleted;
    }

    public virtual int GetProcessTiming()
    {
        return 0;
    }

    /// <summary>How far the racer has used the gimmick up, 0 to 1.</summary>
    public ReactiveProperty<float> ProgressBar { get; } = new ReactiveProperty<float>(0f);

    /// <summary>The gimmick is done: the object it hides goes, and the ride is put away.</summary>
    public virtual void Close()
    {
        _isCompleted = true;
        if (SafeInfo != null) SafeInfo.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }
}
