using System.Collections.Generic;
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

    /// <summary>What the gimmick does when a racer's state enters it.</summary>
    public virtual void Action(BaseState state)
    {
    }

    /// <summary>A field gimmick ends its field: entering it moves the racer on to the next field.</summary>
    public virtual bool IsFieldGimmick()
    {
        return true;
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
    public UniRx.ReactiveProperty<float> ProgressBar { get; } = new UniRx.ReactiveProperty<float>(0f);

    /// <summary>The gimmick is done: the object it hides goes.</summary>
    public virtual void Close()
    {
        _isCompleted = true;
        if (SafeInfo != null) SafeInfo.gameObject.SetActive(false);
    }
}
