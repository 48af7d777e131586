using System;
using DG.Tweening;
using UniRx;
using UnityEngine;

/// <summary>
/// バイクギミック
/// </summary>
public class MotorcycleGimmick : BaseGimmick
{
    /// <summary>
    /// Root transform of the road, assigned in the inspector. It is kept separate from the
    /// machinery transform so the road and the moving bike parts can be handled independently.
    /// </summary>
    [SerializeField]
    private Transform _roadRoot;
    
    /// <summary>
    /// バイクギミックのルートトランスフォーム
    /// 移動する機械部分
    /// </summary>
    [field: SerializeField]
    public Transform MotorcycleMachineryTransform { get; private set; }
    
    /// <summary>
    /// バイクギミック
    /// </summary>
    [field: SerializeField]
    public Transform MotorcycleTransform { get; private set; }
    
    /// <summary>
    /// バイクギミックの移動終了地点
    /// </summary>
    [field: SerializeField]
    public Transform MotorcycleEndTransform { get; private set; }

    /// <summary>
    /// Smoke effect object, assigned in the inspector. The field comment on the sequence below ties
    /// it to the bike's movement.
    /// </summary>
    [SerializeField]
    private GameObject _smokeEffectObj;
    
    [SerializeField]
    private Renderer _motorcycleRenderer;
    
    private Tween _motorcycleMachineryTween; // 移動Tween
    /// <summary>
    /// The movement tween and this sequence are held in separate fields, so each can be handled on
    /// its own after it starts.
    /// </summary>
    private Sequence _motorcycleSequence; // 煙エフェクトとバイクの移動とのシーケンス
    
    /// <summary>
    /// 移動完了時の処理
    /// </summary>
    public Action CompleteAction { get; set; }
    
    /// <summary>
    /// バイクの移動制限のある終端Z座標
    /// </summary>
    public float MaxPosZ { get; private set; }
    
    /// <summary>
    /// バイクの移動している時のセンターポジZ
    /// </summary>
    public float MachineryMoveCenterPosZ { get; private set; }

    /// <inheritdoc />
    public override void Init(int charaId)
    {
        base.Init(charaId);
        MaxPosZ = MotorcycleEndTransform.position.z;
        MachineryMoveCenterPosZ = MotorcycleMachineryTransform.position.z;
        _smokeEffectObj.SetActive(false);
        MotorcycleTransform.gameObject.SetActive(true);
        ProgressBar.Value = 0f;
        UpdateRoadLength();
    }

    /// <inheritdoc />
    public override void OnForcedClear()
    {
        base.OnForcedClear();
        Complete();
    }

    /// <summary>
    /// 機械部分の移動
    /// </summary>
    public void MoveMotorcycleMachinery()
    {
        StopMotorcycleMachinery();
        _smokeEffectObj.SetActive(true);
        // The machinery runs on to the end at a racer's running speed, the smoke with it.
        var speed = GRGameManager.Instance.ParameterService.GetParam("MOVE_SPEED");
        _motorcycleMachineryTween = MotorcycleMachineryTransform
            .DOMoveZ(MaxPosZ, Mathf.Max(0f, MaxPosZ - MotorcycleMachineryTransform.position.z) / speed)
            .SetEase(Ease.Linear);
        _motorcycleSequence = DOTween.Sequence()
            .Append(_motorcycleMachineryTween)
            .OnComplete(() => _smokeEffectObj.SetActive(false));
        MachineryMoveCenterPosZ = MotorcycleMachineryTransform.position.z;
    }
    
    /// <summary>
    /// 機械部分のストップ
    /// </summary>
    public void StopMotorcycleMachinery()
    {
        _motorcycleSequence?.Kill();
        _motorcycleMachineryTween?.Kill();
        _smokeEffectObj.SetActive(false);
    }

    public void HideMotorcycle()
    {
        MotorcycleTransform.gameObject.SetActive(false);
    }

    public void UpdateRoadLength()
    {
        RoadLength = Mathf.RoundToInt(MaxPosZ - _roadRoot.position.z);
    }

    /// <summary>
    /// ギミック終了
    /// </summary>
    public void Complete()
    {
        _isCompleted = true;
        StopMotorcycleMachinery();
        HideMotorcycle();
        CompleteAction?.Invoke();
    }

    /// <summary>A racer reaches the bike: it rides its own copy, in the Motorcycle state.</summary>
    public override CharacterStateType RideState => CharacterStateType.Motorcycle;

    /// <summary>The racer gets on and the machinery starts.</summary>
    protected override void Board(BaseState state)
    {
        state.Model.CurrentMotorcycleGimmick = this;
        MoveMotorcycleMachinery();
    }
}
