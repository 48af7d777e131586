using System.Collections.Generic;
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
        // Speed-up is true whenever a Shoes effect is registered, whether or not it is currently
        // running.
        bool isSpeedUp = _itemDic.ContainsKey(ItemType.Shoes);
        return isSpeedUp;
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
            itemsEffect.Initialize(item);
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
        var param = MasterManager.Instance.CharacterDefinition.Find(paramKey);
        var defaultMovingSpeed = param.Number;
        return AdjustMovingSpeed(defaultMovingSpeed);
    }
    
    /// <summary>
    /// ギミック移動中の速度調整をしながら速さを返す
    /// </summary>
    public float GetMovingSpeedAtGimmick(string paramKey)
    {
        // Unlike GetMovingSpeed, this skips the field-level rate, so ride and obstacle speeds come
        // straight from master data.
        var param = MasterManager.Instance.CharacterDefinition.Find(paramKey);
        var defaultMovingSpeed = param.Number;
        return defaultMovingSpeed;
    }

    /// <summary>
    /// 時間を返す
    /// </summary>
    public float GetMovingTime(string paramKey)
    {
        var param = MasterManager.Instance.CharacterDefinition.Find(paramKey);
        return param.Number;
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
            var masterParam = MasterManager.Instance.CharacterDefinition.Find("SPEED_UP_NUMBER");
            movingRate = Mathf.Max(1.0f, (float)masterParam.NumberTwo);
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
}
