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
    }

    /// <inheritdoc />
    public override void OnForcedClear()
    {
    }

    /// <summary>
    /// エレベーターの動き
    /// </summary>
    public void MoveElevator(float moveSpeed)
    {
    }

    /// <summary>
    /// スローでエレベーターが移動するエフェクト表示
    /// </summary>
    public void ShowSlowEffect()
    {
    }
    
    /// <summary>
    /// スローでエレベーターが移動するエフェクト非表示
    /// </summary>
    public void HideSlowEffect()
    {
    }
    
    /// <summary>
    /// ギミック終了
    /// </summary>
    private void Complete()
    {
    }
}
