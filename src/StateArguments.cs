using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// キャラクターの行動状態管理
/// </summary>
public struct StateArguments
{
    public CharacterModel Model { get; }
    public CharacterController Controller { get; }
    public NavMeshAgent Agent { get; }
    public CharacterAnimator Animator { get; }
    public CharacterView View { get; }

    /// <summary>
    /// Each state receives the same bundle through Init.
    /// </summary>
    public StateArguments(CharacterModel model, CharacterController con, CharacterAnimator animator,
        CharacterView view, NavMeshAgent agent)
    {
        Model = model;
        Controller = con;
        Animator = animator;
        View = view;
        Agent = agent;
    }

    /// <summary>The effect state this bundle announces when it is added to a racer's effects.</summary>
    public CharacterStateType Added { get; set; }
    /// <summary>The gimmick the racer is riding, or the goal gimmick it reached.</summary>
    public MonoBehaviour Gimmick => Model.CurrentGimmick != null ? Model.CurrentGimmick : Model.NormalGoalGimmick;

    /// <summary>The NPC caller that moves an NPC racer on.</summary>
    public NPCCaller NPC { get; set; }
}
