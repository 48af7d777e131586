using System.Collections.Generic;
using PathCreation;
using UnityEngine.AI;
using Shared.Database.Game;
using UnityEngine;
using UniRx;
using UnityEngine.SceneManagement;

public class CharacterModel
{
    public ReactiveProperty<CharacterStateType> CurrentStateType { get; private set; }
    public IState PreviousState { get; private set; }
    public IState CurrentState { get; private set; }
    public CharacterInput Input { get; set; }
    public bool IsPlayer { get; set; }
    public int CharacterID { get; set; }
    public string CharacterName { get; set; }
    public NpcDTO NpcDto { get; set; }
    public bool IsNpcEnterGoal { get; set; }
    public IntReactiveProperty BlockCount { get; private set; }
    public IntReactiveProperty FieldLevel { get; set; }
    public Field CurrentField { get; set; }
    public List<BaseGimmick> MyGimmickList { get;  set; }
    public BaseGimmick CurrentGimmick { get; set; }
    public DrillGimmick CurrentDrillGimmick { get; set; }
    public ElevatorGimmick CurrentElevatorGimmick { get; set; }
    public MowingGimmick CurrentMowingGimmick { get; set; }
    public CarSlopeGimmick CurrentCarSlopeGimmick { get; set; }
    public ShipGimmick CurrentShipGimmick { get; set; }
    public MotorcycleGimmick CurrentMotorcycleGimmick { get; set; }
    public BridgeOnlyGimmick CurrentBridgeOnlyGimmick { get; set; }
    public Gondora CurrentGondora { get; set; }
    public Trolley CurrentTrolley { get; set; }
    public SlopeJump CurrentSlopeJump { get; set; }
    public Trampoline CurrentTrampoline { get; set; }
    public NormalGoalGimmick NormalGoalGimmick { get; set; }
    public ShortCutItem ShortCutItem { get; set; }
    public NeedleTrapItem NeedleTrapItem { get; set; }
    public int LimitBlockCount { get; private set; }
    public int PrevFieldLevel { get; set; }
    
    
    readonly Dictionary<CharacterStateType, IState> _stateDic;
    readonly Dictionary<ItemType, ItemsEffectBase> _itemDic;
    
    public bool IsSpeedUp() 
    {
        // Speed-up is true while the speed-up effect runs.
        return _itemDic.TryGetValue(ItemType.SpeedUp, out var effect) && ((SpeedUpItemEffect)effect).IsSpeedUp;
    }

    public void SetLimitBlockCount()
    {
        // 持ちブロック数 上限 = ステージ上のブロック数 + 他者から驚かされた時にブロックをUPし易くする為の値
        LimitBlockCount =  CurrentField.TotalNumBlock + 20;
    }
    
    public void AddState(CharacterStateType type, IState state) 
    {
        // Adding the same type twice throws, because Dictionary.Add rejects duplicate keys.
        _stateDic.Add(type, state);
    }

    /// <summary>
    /// Re-entering the current state type is a no-op, so PreviousState keeps the last distinct
    /// state. The type must already have been registered with AddState, or the dictionary lookup
    /// throws.
    /// </summary>
    public void SetState(CharacterStateType type) 
    {
        if(type == CurrentStateType.Value) {
            return;
        }
        PreviousState = CurrentState;
        CurrentState = _stateDic[type];
        CurrentStateType.Value = type;
    }
    public void AddItemEffect(ItemType type, ItemsEffectBase itemsEffect) 
    {
        // Each item type can hold only one effect. Registering a second one for the same type
        // throws.
        _itemDic.Add(type, itemsEffect);
    }

    /// <summary>
    /// 補足:現状のアイテムがゲージを上げる効果のみでありアイテム使用のゲームオブジェクトの破棄を行っていない為、
    /// *ItemsEffect.Controlメソッド内のreturn文条件にあるアイテムがない事がチェックが漏れている形になっています。
    /// 将来的にアイテム使用のゲームオブジェクトの破棄を行うのであれば、
    /// *ItemsEffect.Initializeメソッドを渡してるitemがnullかもチェックして渡してください
    /// if(item == null || itemDic[ItemType.Bullet].Id != itemsEffect.ItemId) {
    /// </summary>
    public void SetInvokeItemEffect(ItemType type, ItemBase item)
    {
        // Max is treated as "no item" and does nothing. Types with no registered effect are also
        // ignored.
        if(type == ItemType.Max) {
            return;
        }
        if(_itemDic.TryGetValue(type, out ItemsEffectBase itemsEffect)) {
            // 時間をリセットするために注意
            itemsEffect.OnInvokeItemEffect(item);
        }
    }

    /// <summary>
    /// ブロック集めゲージ+1
    /// </summary>
    public void IncreaseBlockCount()
    {
        // Gauge gains are ignored while lifting or returning to the start, so blocks touched then
        // are not counted.
        if (CurrentStateType.Value is CharacterStateType.FieldGimmickLift or CharacterStateType.ReturnStartPosition) return;
        BlockCount.Value += 1;
    }

    /// <summary>
    /// ブロック集めゲージ-1
    /// </summary>
    public void DecreaseBlockCount()
    {
        // There is no floor here, so the gauge can drop below zero if callers decrement past it.
        BlockCount.Value -= 1;
    }
    
    /// <summary>
    /// ブロック集めゲージを直接セットする
    /// </summary>
    /// <param name="count"></param>
    public void SetBlockCount(int count)
    {
        BlockCount.Value = count;
    }

    /// <summary>
    /// ブロック集めゲージを最大値にする（ブロックリフトで使用する）
    /// </summary>
    public void SetMaxBlockCount()
    {
        // The gauge is set to the cap from the last SetLimitBlockCount call, not to the field's
        // current block total.
        SetBlockCount(LimitBlockCount);
    }
        
    /// <summary>
    /// ブロック集合ゲージ（盛り上がりゲージ）をリセットする
    /// ブロックリフトを使い切るかリスポーンを行うとリセットされる
    /// </summary>
    public void ResetBlockCount()
    {
        // Clearing the gauge also drops the gauge level back to 1, so the two stay in step after a
        // respawn or a finished lift.
        BlockCount.Value = 0;
        SetFieldLevel(1);
    }


    /// <summary>
    /// 速度調整をしながら速さを返す
    /// </summary>
    public float GetMovingSpeed(string paramKey)
    {
        var defaultMovingSpeed = GRGameManager.Instance.ParameterService.GetParam(paramKey);
        return AdjustMovingSpeed(defaultMovingSpeed);
    }
    
    /// <summary>
    /// ギミック移動中の速度調整をしながら速さを返す
    /// </summary>
    public float GetMovingSpeedAtGimmick(string paramKey)
    {
        // Unlike GetMovingSpeed, this skips the field-level rate, so ride and obstacle speeds come
        // straight from master data.
        return GRGameManager.Instance.ParameterService.GetParam(paramKey);
    }

    /// <summary>
    /// 時間を返す
    /// </summary>
    public float GetMovingTime(string paramKey)
    {
        return GRGameManager.Instance.ParameterService.GetParam(paramKey);
    }

    // 速度調整
    float AdjustMovingSpeed(float defaultMovingSpeed)
    {
        var movingRate = 1.0f;
        var currentFieldLevel = CurrentField.FieldLevel();
        // Only field levels 2 and 4 speed the racer up. Mathf.Max keeps the master rate from ever
        // slowing movement, so a NumberTwo of 0.5 still gives a rate of 1.0, while 1.5 turns a
        // base speed of 4 into 6.
        if (currentFieldLevel is 2 or 4)
        {
            movingRate = Mathf.Max(1.0f, GRGameManager.Instance.ParameterService.GetParam("SPEED_UP_NUMBER"));
        }
        
        return defaultMovingSpeed * movingRate;
    }
    
    /// <summary>
    /// ブロック集めゲージのレベルをセットする
    /// </summary>
    /// <param name="fieldLevel"></param>
    public void SetFieldLevel(int fieldLevel)
    {
        FieldLevel.Value = fieldLevel;
    }

    // ---- The racer's set-up and the members its presenter, view and states use ----

    public CharacterModel(int id, int index, string name, StageDTO stage, NpcDTO npcDto)
    {
        CharacterID = id;
        Index = index;
        CharacterName = name;
        Stage = stage;
        NpcDto = npcDto;
        // NPC ids may overlap the player id, so the player is the racer without an NPC row.
        IsPlayer = npcDto == null;
        _characterType = IsPlayer ? CharacterType.User : CharacterType.NPC;
        Status = new CharacterStatus(id, _characterType);
        _stateDic = new Dictionary<CharacterStateType, IState>();
        _itemDic = new Dictionary<ItemType, ItemsEffectBase>();
        // None until the first SetState, so the default state is entered for real.
        CurrentStateType = new ReactiveProperty<CharacterStateType>(CharacterStateType.None);
        BlockCount = new IntReactiveProperty(0);
        FieldLevel = new IntReactiveProperty(1);
        CurrentStatus = new ReactiveProperty<string>(CharacterStateType.Default.ToString());
        CurrentLevelIndex = new IntReactiveProperty(0);
        CurrentLevel = new CharacterLevel();
        Effects = new ReactiveCollection<StateArguments>();
        _currentSkins = new List<SkinDTO>();
        _health = new IntReactiveProperty(0);
        _awaken = new IntReactiveProperty(0);
    }

    public StageDTO Stage { get; private set; }
    public int Index { get; set; }
    public int _index => Index;
    public CharacterStatus Status { get; private set; }
    public CharacterType _characterType { get; set; }
    /// <summary>Colour of the racer's models (the fallen models are picked by it).</summary>
    public int ColorID { get; set; }

    /// <summary>The racer starts on the stage's current field with an empty gauge; the player in its chosen skin.</summary>
    public void Begin()
    {
        CurrentField = StageManager.Instance.CurrentField;
        SetLimitBlockCount();
        ResetBlockCount();
        // The player wears the skin chosen on the skin screen.
        if (IsPlayer) _currentSkins.Add(GRGameManager.Instance.SkinService.GetSkinDTO(GameService.Player.Info.PlayerSkinId));
    }

    /// <summary>Joins the racer's parts: input, movement and one state per CharacterStateType.</summary>
    public void Attach(GameObject owner, CharacterView view)
    {
        MoveController = owner.GetComponent<CharacterController>();
        var agent = owner.GetComponent<NavMeshAgent>();
        _movement = new CharacterMovement(this, MoveController, agent, owner.transform, GetMovingTime("ROTATE_SPEED"));
        var animator = owner.GetComponent<CharacterAnimator>();
        animator.Init();
        var arg = new StateArguments(this, MoveController, animator, view, agent);
        AddState(CharacterStateType.Ready, InitState<ReadyState>(owner, arg, CharacterStateType.Ready));
        AddState(CharacterStateType.Normal, InitState<NormalState>(owner, arg, CharacterStateType.Normal));
        AddState(CharacterStateType.FallDown, InitState<FallDownState>(owner, arg, CharacterStateType.FallDown));
        AddState(CharacterStateType.Goal, InitState<GoalState>(owner, arg, CharacterStateType.Goal));
        AddState(CharacterStateType.GoalNormal, InitState<GoalNormalState>(owner, arg, CharacterStateType.GoalNormal));
        // The idle after a fall or a goal does nothing of its own.
        AddState(CharacterStateType.MoveSpecialIdle, InitState<BaseState>(owner, arg, CharacterStateType.MoveSpecialIdle));
        AddState(CharacterStateType.Gondora, InitState<GondoraState>(owner, arg, CharacterStateType.Gondora));
        AddState(CharacterStateType.SlopeJump, InitState<SlopeJumpState>(owner, arg, CharacterStateType.SlopeJump));
        AddState(CharacterStateType.Trampoline, InitState<TrampolineState>(owner, arg, CharacterStateType.Trampoline));
        AddState(CharacterStateType.Motorcycle, InitState<MotorcycleState>(owner, arg, CharacterStateType.Motorcycle));
        AddState(CharacterStateType.BridgeOnly, InitState<BridgeOnlyState>(owner, arg, CharacterStateType.BridgeOnly));
        AddState(CharacterStateType.ShortCut, InitState<ShortCutState>(owner, arg, CharacterStateType.ShortCut));
        AddState(CharacterStateType.NeedleTrap, InitState<NeedleTrapState>(owner, arg, CharacterStateType.NeedleTrap));
        AddState(CharacterStateType.Drill, InitState<DrillState>(owner, arg, CharacterStateType.Drill));
        AddState(CharacterStateType.Elevator, InitState<ElevatorState>(owner, arg, CharacterStateType.Elevator));
        AddState(CharacterStateType.Mowing, InitState<MowingState>(owner, arg, CharacterStateType.Mowing));
        AddState(CharacterStateType.CarSlope, InitState<CarSlopeState>(owner, arg, CharacterStateType.CarSlope));
        AddState(CharacterStateType.Ship, InitState<ShipState>(owner, arg, CharacterStateType.Ship));
        Sensor = owner.GetOrAdd<CharacterCollider>();
        Sensor.Init(this);
        AddItemEffect(ItemType.SpeedUp, InitItemEffect(new SpeedUpItemEffect(), arg));
        AddItemEffect(ItemType.ShortCut, InitItemEffect(new ShortCutItemEffect(), arg));
        AddItemEffect(ItemType.NeedleTrap, InitItemEffect(new NeedleTrapItemEffect(), arg));
        Input = owner.GetComponent<CharacterInput>();
        Input.Init(this);
    }

    // The racer's component for the state, made when the prefab has none.
    static T InitState<T>(GameObject owner, StateArguments arg, CharacterStateType type) where T : BaseState
    {
        var state = owner.GetComponent<T>();
        if (state == null || state.GetType() != typeof(T))
        {
            state = owner.AddComponent<T>();
        }
        state.Init(arg, type);
        return state;
    }

    static ItemsEffectBase InitItemEffect(ItemsEffectBase effect, StateArguments arg)
    {
        effect.Initialize(arg);
        return effect;
    }

    public void OnSetDefaultState()
    {
        SetState(CharacterStateType.Ready);
    }

    public CharacterStateType GetCurrentType()
    {
        return CurrentStateType.Value;
    }

    public ReactiveProperty<CharacterStateType> State => CurrentStateType;
    /// <summary>The racer's race is over: it fell or reached the goal.</summary>
    public bool IsEnd => CurrentStateType.Value is CharacterStateType.FallDown or CharacterStateType.Goal or CharacterStateType.GoalNormal or CharacterStateType.MoveSpecialIdle;
    public NpcDTO GetNpcCharacterMaster() => NpcDto;
    public CharacterController MoveController { get; private set; }
    public Vector3 Forward => MoveController.transform.forward;

    public CharacterMovement _movement { get; set; }
    public float _gimmickSpeedRate { get; set; } = 1f;
    public PathCreator PathCreator { get; set; }
    public NavMeshSurface NavMeshSurface { get; set; }
    /// <summary>Running speed from master data; NPCs run at the NPC rate of it, the player at the boost's rate while boosted, a speed-up at the item rate.</summary>
    public float _finalSpeed => GetMovingSpeed("MOVE_SPEED") * (IsPlayer ? InGameManager.Instance.BoostSpeedRate : GRGameManager.Instance.ParameterService.GetParam("NpcSpeedRate"))
        * (IsSpeedUp() ? GRGameManager.Instance.ParameterService.GetParam("ItemSpeedUpRate") : 1f);
    public CharacterLevel CurrentLevel { get; private set; }

    public void OnMove(bool isMove)
    {
    }

    /// <summary>The racer was put on the stage's current field, which becomes its field.</summary>
    public void OnTeleporting()
    {
        CurrentField = StageManager.Instance.CurrentField;
        SetLimitBlockCount();
    }

    public void OnStartRunning()
    {
    }

    public Vector2 JoystickInput { get; private set; }
    public void OnJoystickChanged(Vector2 input, int index, bool isMonster)
    {
        JoystickInput = input;
    }

    public void OnTriggerTrick()
    {
    }

    public event System.Action<CharacterStateType> OnStateChanged;
    public event System.Action<int> OnAttacked;
    public event System.Action<int> OnJump;
    public event System.Action OnSkillTimeEnd;
    public ReactiveProperty<string> CurrentStatus { get; private set; }
    /// <summary>The racer's 3D model: its view.</summary>
    public CharacterView View { get; set; }
    public bool isMagicalGirlStart { get; set; }
    public List<SkinDTO> _currentSkins { get; private set; }
    public ReactiveCollection<StateArguments> Effects { get; private set; }
    public IntReactiveProperty CurrentLevelIndex { get; private set; }
    public void OnDirty()
    {
    }
    public void OnChangedTrickFieldEnd()
    {
    }
    public bool _isSkillUsed { get; set; }
    public bool _isBlind { get; set; }
    public IntReactiveProperty _health { get; private set; }
    public IntReactiveProperty _awaken { get; private set; }

    // ---- The run's counters and parts that the states' item, ad and goal handling use ----

    public int GetCollectCount { get; private set; }
    public void CollectTmpDec()
    {
        GetCollectCount--;
    }
    /// <summary>How many fields the racer has entered.</summary>
    public int GetCurrentFieldCount { get; private set; }
    public int GetAdCount { get; private set; }
    public void IncAdCount()
    {
        GetAdCount++;
    }
    public void ResetAdCount()
    {
        GetAdCount = 0;
    }
    public bool EnterNextFlag { get; set; } = true;
    public ManStateType ManState { get; set; }
    public GameObject CharacterObject => MoveController.gameObject;
    public Animator GetAnimator => View.AnimationView.Animator;
    public CharacterController GetController => MoveController;
    public float GetJumpPower { get; set; }
    public float GetSkateOverTime { get; set; }

    /// <summary>The racer goes on to the field after its own.</summary>
    public void NextField()
    {
        CurrentField = CurrentField.GetNextField() ?? CurrentField;
        GetCurrentFieldCount++;
    }

    /// <summary>The racer enters the next field through the goal of field, toward target.</summary>
    public void EnterNextField(Field field, Transform target, int eTiming)
    {
        CharacterObject.transform.position = target.position;
        GetCurrentFieldCount++;
    }

    /// <summary>The racer changes to the next field at the position given.</summary>
    public void ChangeNextField(Field nextField, Vector3 position)
    {
        CurrentField = nextField;
        GetCurrentFieldCount++;
    }

    /// <summary>The racer's level and the goal gimmick chosen for it (NPC calls read them).</summary>
    public int CharacterLevel { get; set; }
    public int SelectGimmickID { get; set; }

    /// <summary>The after-gimmick rides' values: the slope jump's power and landing time (Parameter rows).</summary>
    public CharacterModel Config => this;
    public float SlopeJumpPower => GetMovingTime("SlopeJumpPower");
    public float SlopeJumpDuration => GetMovingTime("SlopeJumpDuration");
    public bool IsJump { get; set; }
    /// <summary>What the racer stands on: the trampoline it rides, if any.</summary>
    public Component[] CurrentStairs => CurrentTrampoline != null ? new Component[] { CurrentTrampoline } : new Component[0];

    /// <summary>The racer's speed on a ride that it steers sideways: it speeds up while steered, else slows.</summary>
    public float MoveSpeed => _finalSpeed;
    public float Speed { get; private set; }
    public void SetSpeedValue(float dirX, float maxSpeed, float accelRatio)
    {
        Speed = Mathf.Lerp(Speed, dirX != 0 ? maxSpeed : 0f, accelRatio);
    }
    public void ResetDefaultSpeed()
    {
        Speed = 0f;
    }

    // ---- The racer's items ----

    /// <summary>The items the racer has taken; TopItem and BottomItem are the lane items it holds.</summary>
    public List<ItemBase> ActiveItems { get; } = new List<ItemBase>();
    public ItemBase TopItem { get; set; }
    public ItemBase BottomItem { get; set; }
    /// <summary>The racer's contact sensor.</summary>
    public CharacterCollider Sensor { get; private set; }

    // ---- The rides' reads of the racer ----

    /// <summary>The blocks a ride took from the racer.</summary>
    public List<Block> removeBlocks { get; } = new List<Block>();
    /// <summary>Where the racer's ride (the ship) takes it.</summary>
    public Vector3 TargetPoint { get; set; }
    /// <summary>The ride's gauge: the blocks the racer holds.</summary>
    public float PowerGage => BlockCount.Value;
}
