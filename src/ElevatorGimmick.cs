using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// エレベーターギミック
/// </summary>
public class ElevatorGimmick : BaseGimmick
{
    /// <summary>
    /// エレベーターのルートトランスフォーム
    /// 変化前
    /// </summary>
    [field: SerializeField]
    public Transform ElevatorTransform { get; private set; }
    
    /// <summary>
    /// エレベーターのルートトランスフォーム
    /// 変化後
    /// </summary>
    [field: SerializeField]
    public Transform ElevatorEndTransform { get; private set; }
    
    /// <summary>
    /// 電池の消費距離
    /// </summary>
    [field: SerializeField]
    public float ConsumeDepath { get; private set; }
    
    /// <summary>
    /// Effect object for the elevator's slow-motion movement, assigned in the inspector.
    /// ShowSlowEffect and HideSlowEffect are the methods documented to show and hide it.
    /// </summary>
    [SerializeField]
    private GameObject _slowEffect;

    /// <summary>
    /// 場所移動完了時の処理
    /// </summary>
    public Action CompleteAction { get; set; }
    
    /// <summary>
    /// エレベーターの移動している時のセンターポジY
    /// </summary>
    public float MachineryMoveCenterPosY { get; private set; }
    
    /// <inheritdoc />
    public override void Init(int charaId)
    {
        base.Init(charaId);
        MachineryMoveCenterPosY = (ElevatorTransform.position.y + ElevatorEndTransform.position.y) / 2f;
    }

    /// <inheritdoc />
    public override void OnForcedClear()
    {
        base.OnForcedClear();
        _moveTween?.Kill();
        ElevatorTransform.position = ElevatorEndTransform.position;
        Complete();
    }

    /// <summary>
    /// エレベーターの動き
    /// </summary>
    public void MoveElevator(float moveSpeed)
    {
        if (_moveTween != null) return;
        // Speed-based: units per second up to the end point.
        _moveTween = ElevatorTransform.DOMoveY(ElevatorEndTransform.position.y, moveSpeed)
            .SetSpeedBased(true)
            .SetEase(Ease.Linear)
            .SetLink(gameObject)
            .OnComplete(Complete);
    }

    /// <summary>
    /// スローでエレベーターが移動するエフェクト表示
    /// </summary>
    public void ShowSlowEffect()
    {
        _slowEffect.SetActive(true);
    }
    
    /// <summary>
    /// スローでエレベーターが移動するエフェクト非表示
    /// </summary>
    public void HideSlowEffect()
    {
        _slowEffect.SetActive(false);
    }
    
    /// <summary>
    /// ギミック終了
    /// </summary>
    private void Complete()
    {
        _isCompleted = true;
        CompleteAction?.Invoke();
    }

    // ---- What the elevator state asks of its ride ----

    private Tween _moveTween;

    public override CharacterStateType RideState => CharacterStateType.Elevator;

    /// <summary>The push on the racer while the elevator is in its slow, panicked run.</summary>
    [field: SerializeField]
    public float PanicSpeed { get; private set; } = 2f;

    /// <summary>The slow effect shows while the elevator panics.</summary>
    public bool IsPanic => _slowEffect.activeSelf;

    /// <summary>The elevator runs up while its racer rides; it climbs ConsumeDepath a second.</summary>
    public void Animate()
    {
        MoveElevator(ConsumeDepath);
    }

    /// <summary>The top of the elevator becomes ground to run off from.</summary>
    public void AddGroundSurface()
    {
        var ground = ElevatorEndTransform.gameObject.GetComponent<BoxCollider>();
        if (ground == null) ground = ElevatorEndTransform.gameObject.AddComponent<BoxCollider>();
        ground.enabled = true;
    }

    protected override void Board(BaseState state)
    {
        state.Model.CurrentElevatorGimmick = this;
        CompleteAction = state.GetComponent<ElevatorState>().CompleteAction;
    }
}
