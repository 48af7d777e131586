using System;
using UniRx;
using UnityEngine;

/// <summary>
/// The race scene as one racer's states see it: the racer, the camera, the stage's load and the
/// records of its run.
/// </summary>
public class StateScene
{
    private readonly BaseState _state;
    private readonly Subject<StateScene> _onLoad = new Subject<StateScene>();
    private SnowBehaviour _snowBehaviour;
    private Transform _exitRotator;

    public StateScene(BaseState state)
    {
        _state = state;
    }

    public StateScene instance => this;
    public GameObject MainCharacter => _state.RacerTransform.gameObject;
    public Transform VirtualCamera => CameraManager.Instance.GetPlayingCamTransform();
    public SnowBehaviour SnowBehaviour => _snowBehaviour ??= CreateChild("SnowBehaviour").AddComponent<SnowBehaviour>();
    public Transform ExitRotator => _exitRotator ??= CreateChild("ExitRotator").transform;
    public StateScene StageItemHandlerController => this;

    /// <summary>The stage is built (StageManager builds it before the racers come).</summary>
    public bool IsCompleted { get; private set; }

    public IObservable<StateScene> OnLoadAsObservable() => _onLoad;

    public void Generate()
    {
        IsCompleted = StageManager.Instance.FieldList != null;
        _onLoad.OnNext(this);
    }

    public void AddFoundItem(int id)
    {
    }

    /// <summary>The racer's speed now.</summary>
    public float CurrentSpeed => _state.Model._finalSpeed;

    public void UpdateBestSpeed(float speed)
    {
    }

    public bool IsGoal { get; set; }

    /// <summary>The goal camera takes the player.</summary>
    public void GoalCutIn()
    {
        if (_state.Model.IsPlayer)
        {
            CameraManager.Instance.SetGoalCam(_state.RacerTransform);
        }
    }

    private GameObject CreateChild(string name)
    {
        var child = new GameObject(name);
        child.transform.SetParent(_state.RacerTransform, false);
        return child;
    }

    /// <summary>The field of the stage the race is on.</summary>
    public Field individualField => StageManager.Instance.CurrentField;

    public void ClearJumpAnimation()
    {
        _state.Model.View.AnimationView.Play("ClearJump");
    }

    public void HighClearJumpAnimation()
    {
        _state.Model.View.AnimationView.Play("HighClearJump");
    }

    // ---- The ride states' names for the racer, its ride and the race scene ----

    /// <summary>The ride the racer is on.</summary>
    public BaseGimmick Elevator => _state.Model.CurrentGimmick;
    public BaseGimmick DrillPlayer => Elevator;
    public BaseGimmick ElevatorPlayer => Elevator;
    /// <summary>The racer itself, as the rides hand it back to running.</summary>
    public StateScene DashPlayer => this;
    public StateScene GamePlayInitializer => this;

    /// <summary>The racer takes the state: running goes on from the next field.</summary>
    public void SetCharacterState(CharacterStateType type)
    {
        if (type == CharacterStateType.Normal)
        {
            _state.RunOnNextField();
            return;
        }
        _state.Model.SetState(type);
    }

    public void ChangeState(CharacterStateType type) => SetCharacterState(type);

    /// <summary>The racer stops where it is.</summary>
    public void Stop()
    {
        _state.Model.OnMove(false);
    }

    /// <summary>The camera scrolls with the ride while it runs; the spline camera follows it.</summary>
    public bool CameraScroll { get; set; } = true;
    public bool follow { get; set; } = true;

    public void TransitionMove(float seconds)
    {
    }

    public Transform transform => _state.RacerTransform;
    public Rigidbody RootRigidbody => _state.GetComponent<Rigidbody>();
    public Transform RootTransform => _state.RacerTransform;
    public CharacterAnimator Animator => _state.GetComponent<CharacterAnimator>();
    public CharacterStatus Status => _state.Model.Status;

    /// <summary>The in-game UI root; its view's _gamePlay holds the ride gauge's canvas.</summary>
    public GameObject GameInstanceGroupObject => UnityEngine.Object.FindObjectOfType<InGamePresenter>().gameObject;
}
