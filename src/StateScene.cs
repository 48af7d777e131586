using System;
using System.Collections.Generic;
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
    private readonly List<int> _foundItems = new List<int>();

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
    /// <summary>The race's in-game UI (its gimmick counters).</summary>
    public StateScene GamePlayInitializer => this;
    public GameObject GameInstanceGroupObject => UnityEngine.Object.FindObjectOfType<InGamePresenter>().gameObject;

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
        _foundItems.Add(id);
    }

    /// <summary>The racer's speed now and the best of its run.</summary>
    public float CurrentSpeed => _state.Model._finalSpeed;
    public float BestSpeed { get; private set; }

    public void UpdateBestSpeed(float speed)
    {
        BestSpeed = Mathf.Max(BestSpeed, speed);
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
    public CourseField individualField => new CourseField(StageManager.Instance.CurrentField);

    public void ClearJumpAnimation()
    {
        _state.Model._model.AnimationView.Play("ClearJump");
    }

    public void HighClearJumpAnimation()
    {
        _state.Model._model.AnimationView.Play("HighClearJump");
    }
}
