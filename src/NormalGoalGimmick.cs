/*
 * Runs the end of a race and the pieces around it. A racer entering the goal trigger is switched
 * to the Goal state, and for the player its block count picks one of ten rate cubes laid out along
 * local z. Items pass trigger contacts from a CharacterPresenter to subclass hooks. Item effects
 * share one token source and go from invoke, through an awaited end condition or a cancel, to an
 * expire hook. Snowballs grow only once the goal reports enabled, and NPCCaller gates calls on
 * character level and draws a 1 to 7 roll against a parameter to force-clear the goal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.AI;

public class NormalGoalGimmick : BaseGoalGimmick
{
    /// <summary>
    /// Template cube; Init makes MaxCount copies of it under _rateCubeRoot.
    /// </summary>
    [SerializeField]
    private RateCube _rateCube;
    [SerializeField]
    private Transform _rateCubeRoot;
    [SerializeField]
    private Transform _plugSetTransform;
    [SerializeField]
    private Transform _helicopterTransform;
    [SerializeField]
    private Transform _propellerTransform;
    [SerializeField]
    private GameObject _speedEffect;
    [SerializeField]
    private GameObject _startPosEffect;
    /// <summary>
    /// Filled by Init and read by index 0 to MaxCount - 1, so Init must run before ShowRateCubes or
    /// GetRateCubeDest.
    /// </summary>
    private readonly List<RateCube> _rateCubeList = new List<RateCube>();
    private float zSpeedRate;
    private int speedRateIndex;
    private bool isZMoveHelicopte;
    private int consumeCount;
    private int speedEnableCount;
    private bool speedEffectEnable;
    /// <summary>
    /// Both the number of cubes made and the upper clamp on the block count.
    /// </summary>
    private const int MaxCount = 10;
    public Transform PlugSetTransform => _plugSetTransform;
    [field: SerializeField]
    public Transform KickTrn { get; private set; }
    [field: SerializeField]
    public Transform StartMoveTrn { get; private set; }
    /// <summary>
    /// Clamped block count from the last ShowRateCubes call, from 1 to 10.
    /// </summary>
    public int LastCount { get; private set; }
    /// <summary>
    /// World position of the cube that call picked.
    /// </summary>
    public Vector3 LastRatePosition { get; private set; }
    /// <summary>
    /// The overload below sets gimmickData and then calls this, so that order has to hold.
    /// </summary>
    public override void Init()
    {
        isUse = true;
        canScoreAdd = true;
        scaleIndex = field.CurrentScaleIndex;
        // The cast throws unless gimmickData is a GoalGimmickData.
        GoalGimmickTrnData gimmick_trn = ((GoalGimmickData)gimmickData).gimmick_trn;
        // isUse was set true one line up, so startMoveTrn and plugParent are the branches taken,
        // never the _index1 ones.
        StartMoveTrn = isUse ? gimmick_trn.startMoveTrn : gimmick_trn.startMoveTrn_index1;
        _rateCubeRoot.position = gimmick_trn.node_root.position;
        // Passing false keeps the plug set's local pose, so it moves with its new parent.
        _plugSetTransform.SetParent(isUse ? gimmick_trn.plugParent : gimmick_trn.plugParent_index1, false);
        // Copies start hidden and stay so until ShowRateCubes.
        for (int i = 0; i < MaxCount; i++)
        {
            _rateCubeList.Add(Instantiate(_rateCube, _rateCubeRoot));
            _rateCubeList[i].gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Linear scan of the ten cubes for the first with a matching Level; returns null when none
    /// matches.
    /// </summary>
    public Transform GetRateCubeDest(int level)
    {
        RateCube rateCube = null;
        for (int i = 0; i < MaxCount; i++)
        {
            if (_rateCubeList[i].Level == level)
            {
                rateCube = _rateCubeList[i];
                break;
            }
        }
        if (rateCube == null)
            return null;
        return rateCube.transform;
    }

    // Snow effects the goal state shows at once; none on the plain goal.
    [System.NonSerialized] public NormalGoalSnowBall smallSnowFlow;
    [System.NonSerialized] public NormalGoalSnowBall bigSnowFlow;

    public bool IsGimmickEnable() => isUse;

    public void CompleteShowAnimal()
    {
    }

    /// <summary>Placed for the stage, the goal builds its rate cubes from its own transforms (hidden).</summary>
    public override void Init(int stageId, int optionItemId, int bgmId)
    {
        base.Init(stageId, optionItemId, bgmId);
        // node_root is the cube root itself and plugParent is this object, so Init leaves the root
        // where it is and parents the plug set to the goal.
        gimmickData = new GoalGimmickData { gimmick_trn = new GoalGimmickTrnData { startMoveTrn = StartMoveTrn, node_root = _rateCubeRoot, plugParent = transform } };
        // Hides the template so only its copies appear.
        _rateCube.gameObject.SetActive(false);
        Init();
    }

    /// <summary>
    /// The rate cubes stand in a row past the goal, one a level (x1.0, x1.1, ... x1.9); the racer's
    /// blocks pick its cube: one block or none the first, ten or more the last.
    /// </summary>
    public RateCube ShowRateCubes(int blockCount)
    {
        // Example: a count of 0 gives 1 and level 0; a count of 14 gives 10 and level 9.
        LastCount = Mathf.Clamp(blockCount, 1, MaxCount);
        for (int i = 0; i < MaxCount; i++)
        {
            _rateCubeList[i].Init(i);
            // Cubes are spaced 2 units apart along local z, so the tenth stands at z 18.
            _rateCubeList[i].transform.localPosition = new Vector3(0f, 0f, i * 2f);
            _rateCubeList[i].gameObject.SetActive(true);
        }
        // A cube with this level must exist, or reading position on null throws.
        Transform cube = GetRateCubeDest(LastCount - 1);
        LastRatePosition = cube.position;
        return cube.GetComponent<RateCube>();
    }

    /// <summary>A racer crossing the goal line reaches the goal: its state becomes Goal; the player's blocks show its rate.</summary>
    private void OnTriggerEnter(Collider other)
    {
        // The collider may be on a child of the racer, so the search goes up the parents.
        var presenter = other.GetComponentInParent<CharacterPresenter>();
        if (presenter == null || presenter.Model == null) return;
        // Only the player shows cubes; every racer that enters still gets the goal and the Goal
        // state, and each player entry re-inits all ten cubes.
        if (presenter.Model.IsPlayer) ShowRateCubes(presenter.Model.BlockCount.Value);
        presenter.Model.NormalGoalGimmick = this;
        presenter.Model.SetState(CharacterStateType.Goal);
    }
}
public partial class NormalGoalSnowBall : MonoBehaviour
{
    private NormalGoalGimmick _goalGimmick;
    private int _level;
    private Transform _transform;
    private bool _isRotate;
    /// <summary>
    /// The level and gimmick must be set before the coroutine starts, since it waits on the
    /// gimmick.
    /// </summary>
    public void Init(int level, NormalGoalGimmick gimmick)
    {
        _level = level;
        _goalGimmick = gimmick;
        StartCoroutine(SetMoveSnowBall());
    }
    public void Update()
    {
    }
    public IEnumerator SetMoveSnowBall()
    {
        // Runs at once inside StartCoroutine, so the ball shows small while it waits.
        transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        // Waits until IsGimmickEnable returns true, which Init's setting of isUse makes happen.
        yield return UniTask.WaitUntil(_goalGimmick.IsGimmickEnable).ToCoroutine();
        _isRotate = true;
        // Needs at least one child, or GetChild throws.
        _transform = transform.GetChild(0).gameObject.transform;
        while (transform.localScale.x < 1f)
        {
            // Grows by 3 + level units a second; from 0.2, level 0 reaches 1 in about 0.27 s and
            // level 2 in about 0.16 s.
            float scale = (3 + _level) * Time.deltaTime + transform.localScale.x;
            transform.localScale = new Vector3(scale, scale, scale);
            yield return null;
        }
        // Snaps the overshoot of the last frame back to exactly 1 before the effect.
        transform.localScale = new Vector3(1f, 1f, 1f);
        CreateClearEffect();
    }

    /// <summary>
    /// If the growth coroutine is still running, scale 1 ends its loop on the next check, and the
    /// clear effect still plays.
    /// </summary>
    public void ForcedShow()
    {
        gameObject.SetActive(true);
        transform.localScale = Vector3.one;
    }

    private void CreateClearEffect()
    {
        ObjectPoolManager.Instance.GetObj(ObjectPoolType.ItemGetEffect, transform);
    }
}
public abstract class ItemBase : MonoBehaviour
{
    public abstract ItemType ItemType { get; }
    protected abstract void OnInitialize();
    protected abstract void OnHit(CharacterView view, CharacterModel model);
    protected abstract void OnExit(CharacterView view, CharacterModel model);
    public virtual void OnSucceedToAcquisition()
    {
    }
    /// <summary>
    /// Subclasses set themselves up on Awake, before any trigger call can reach them.
    /// </summary>
    private void Awake()
    {
        OnInitialize();
    }

    // Consumption and what the item carries, as the states read them.
    private bool _isConsumed;
    /// <summary>
    /// The flag is one-way; nothing here clears it.
    /// </summary>
    public bool GetIsConsumed() => _isConsumed;
    public void SetIsConsumed() => _isConsumed = true;
    public virtual object GetNextItemData() => null;
    /// <summary>
    /// Finishes at once: marks the item consumed and hides it.
    /// </summary>
    public virtual UniTask Collect()
    {
        SetIsConsumed();
        gameObject.SetActive(false);
        return UniTask.CompletedTask;
    }

    /// <summary>The path the item stands on.</summary>
    public ItemTargetField targetField => GetComponentInChildren<ItemTargetField>(true);
    public void Init(string itemName)
    {
    }
    /// <summary>The racer that last stepped on the item.</summary>
    protected CharacterView CharacterView { get; private set; }
    protected CharacterModel CharacterModel { get; private set; }
    /// <summary>The effect shown when the item is acquired.</summary>
    public virtual ObjectPoolType EffectType => ObjectPoolType.ItemGetEffect;
    /// <summary>Shows the acquisition effect on the target.</summary>
    protected void PlayAcquiringZone(ObjectPoolType effectType, Transform target)
    {
        ObjectPoolManager.Instance.GetObj(effectType, target);
    }
    /// <summary>
    /// The racer is stored before OnHit so subclasses can read it there; OnExitCharacter leaves it
    /// unchanged.
    /// </summary>
    public void OnHitCharacter(CharacterView view, CharacterModel model)
    {
        CharacterView = view;
        CharacterModel = model;
        OnHit(view, model);
    }
    public void OnExitCharacter(CharacterView view, CharacterModel model)
    {
        OnExit(view, model);
    }

    /// <summary>A racer's trigger contact with the item.</summary>
    private void OnTriggerEnter(Collider other)
    {
        // Contacts without a presenter or model are ignored; View is passed unchecked.
        var presenter = other.GetComponentInParent<CharacterPresenter>();
        if (presenter == null || presenter.Model == null) return;
        OnHitCharacter(presenter.View, presenter.Model);
    }

    private void OnTriggerExit(Collider other)
    {
        var presenter = other.GetComponentInParent<CharacterPresenter>();
        if (presenter == null || presenter.Model == null) return;
        OnExitCharacter(presenter.View, presenter.Model);
    }
}
public class ItemSpawnPoint : MonoBehaviour
{
    /// <summary>
    /// One-way; DisableSpawn sets it and nothing here resets it.
    /// </summary>
    public bool IsSpawnDisabled { get; private set; }
    /// <summary>
    /// Relative to the parent, not world space.
    /// </summary>
    public Vector3 SpawnLocalPosition
    {
        get
        {
            return transform.localPosition;
        }
    }
    public void DisableSpawn()
    {
        IsSpawnDisabled = true;
    }

    public Transform CachedTransform => transform;
}
public abstract partial class ItemsEffectBase
{
    private bool _isStart;
    /// <summary>
    /// Shared by every running wait of this effect; a live source is reused on the next invoke.
    /// </summary>
    private CancellationTokenSource cancellationToken;
    protected StateArguments StateArguments { get; private set; }
    protected CharacterModel CharacterModel
    {
        get
        {
            return StateArguments.Model;
        }
    }
    protected CharacterController CharacterController
    {
        get
        {
            return StateArguments.Controller;
        }
    }
    protected CharacterAnimator CharacterAnimator
    {
        get
        {
            return StateArguments.Animator;
        }
    }
    protected CharacterView CharacterView
    {
        get
        {
            return StateArguments.View;
        }
    }
    protected NavMeshAgent CharacterAgent
    {
        get
        {
            return StateArguments.Agent;
        }
    }
    protected virtual bool _shouldUpdateEffect { get; }
    /// <summary>The racer and its view, as the effects name them.</summary>
    protected CharacterModel Model => CharacterModel;
    protected CharacterView View => CharacterView;
    protected abstract void OnInitialize();
    protected abstract void OnInvokeEffect(ItemBase itemBase);
    protected abstract void OnExpireEffect(ItemBase itemBase);
    protected abstract UniTask EffectEndCondition(ItemBase item, CancellationToken token);
    /// <summary>
    /// Must run before any racer property is read, or StateArguments is null.
    /// </summary>
    public void Initialize(StateArguments arg)
    {
        StateArguments = arg;
        OnInitialize();
    }
    public void OnInvokeItemEffect(ItemBase item)
    {
        // The token source is made anew after a cancel, so a later invoke gets a live token.
        if (cancellationToken == null || cancellationToken.IsCancellationRequested)
            cancellationToken = new CancellationTokenSource();
        _isStart = true;
        OnInvokeEffect(item);
        // Not awaited: the effect runs on while the caller returns.
        StartItemEffect(item, cancellationToken.Token).Forget();
    }
    protected void CancelItemEffect(Action onCancel = null)
    {
        if (cancellationToken == null)
            return;
        cancellationToken.Cancel();
        _isStart = false;
        // The item is null here, so OnExpireEffect must handle a null item.
        OnExpireEffect(null);
        if (onCancel == null)
            return;
        onCancel();
    }

    /// <summary>Waits for the effect's end condition, then expires it.</summary>
    private async UniTask StartItemEffect(ItemBase item, CancellationToken token)
    {
        // If this wait ends by throwing, as a cancelled UniTask does, the expire steps below are
        // skipped, so a cancel expires only once, through CancelItemEffect.
        await EffectEndCondition(item, token);
        _isStart = false;
        OnExpireEffect(item);
    }
}
public partial class NPCCaller
{
    private CharacterModel _model;
    /// <summary>
    /// Only level 1 racers call; the loop runs ExceCall once for each call point.
    /// </summary>
    public void TryCall()
    {
        if (_model.CharacterLevel != 1)
            return;
        float random = UnityEngine.Random.Range(0f, 1f);
        for (int i = 0; i < StageManager.Instance.AI_CallPoints.Length; i++)
        {
            ExceCall(_model.CurrentField.FieldLevel(), _model, StageManager.Instance.AI_CallPoints[i]);
        }
    }
    private void ForceClearGimmick(CharacterModel model, int fieldLevel)
    {
        // The model and field level are not used; only the draw decides.
        if (!IsWinningProbabilityDrawing(GRGameManager.Instance.ParameterService.GetParam("GoalGimmickWinProbability")))
            return;
        StageManager.Instance.GoalGimmick.ForceClearGimmick(3, CharacterType.User);
    }
    private bool IsWinningProbabilityDrawing(float probability)
    {
        // Random.Range(0, 7) gives 0 to 6, so 7 minus it is 1 to 7. A probability of 5 wins on
        // rolls 0 to 2, three in seven; 1 or less always wins, and above 7 never does.
        return (7 - UnityEngine.Random.Range(0, 7)) >= probability;
    }
}
