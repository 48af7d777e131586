using PathCreation;
using UnityEngine;

/// <summary>
/// The members the ride states (drill, elevator, mower, car slope, ship) name on their base.
/// </summary>
public partial class BaseState
{
    /// <summary>A racer reaches a gimmick on the course (the gimmick's trigger calls it).</summary>
    public void ReachGimmick(BaseGimmick gimmick)
    {
        EnterGimmick(gimmick);
    }

    /// <summary>The racer leaves its ride and runs on from the field after its own.</summary>
    public void RunOnNextField()
    {
        var next = _model.CurrentField.GetNextField();
        _controller.enabled = false;
        // After the last field the racer is put on the goal, whose trigger takes it.
        _transform.position = next != null ? next.Start : StageManager.Instance.GoalGimmick.transform.position;
        _controller.enabled = true;
        if (next != null) GetComponent<CharacterPresenter>().EnterNextField(next);
        SetState(CharacterStateType.Normal);
    }

    protected StateArguments arg => _args;
    protected StateScene MainState => StageConductor;
    protected StateScene Character => StageConductor;

    /// <summary>The path the ride carries the racer along (the ride's own).</summary>
    protected PathCreator drillPathCreator => _model.CurrentGimmick.GetComponentInChildren<PathCreator>();
    protected PathCreator dashPathCreator => drillPathCreator;
    protected StateScene dashSpline => StageConductor;
    /// <summary>The direction the ride pushes the racer.</summary>
    protected Vector3 dirZ => Vector3.forward;

    /// <summary>Turns the racer to the yaw given.</summary>
    protected void SetDirectionX(float angle)
    {
        _transform.rotation = Quaternion.Euler(0f, angle, 0f);
    }

    /// <summary>The ship ride of the submarine stage (none of the shipped stages).</summary>
    protected bool IsSubmarine()
    {
        return _model.Stage.StageType == 1;
    }

    /// <summary>With no input the racer stands; with input it walks.</summary>
    protected void BackWalk()
    {
        PlayAnimation(Constant.Tag.IDLE);
    }

    protected void Walk()
    {
        PlayAnimation(Constant.Tag.RUNDY);
    }

    /// <summary>The racer's state machine stops: it stands.</summary>
    protected StateScene Machine => StageConductor;
}
