using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Trap item that keeps a list of character ids.
/// </summary>
public class NeedleTrapItem : ItemBase
{
    #region 変数 (コード内変数)

    private readonly List<int> _hitData = new List<int>();

    #endregion

    #region プロパティ

    public override ItemType ItemType => ItemType.NeedleTrap;

    #endregion

    #region メソッド

    /// <summary>
    /// Takes a character id, matching the ints kept in _hitData.
    /// </summary>
    public bool ExistCharacter(int id)
    {
        return _hitData.Contains(id);
    }

    protected override void OnInitialize()
    {
        _hitData.Clear();
    }

    public void Init(QueueChecker queueChecker, Transform endOfPoint)
    {
    }

    /// <summary>A racer is hit once: its id is kept and it gets the needle-trap effect.</summary>
    protected override void OnHit(CharacterView view, CharacterModel model)
    {
        if (ExistCharacter(model.CharacterID))
            return;
        _hitData.Add(model.CharacterID);
        model.SetInvokeItemEffect(ItemType, this);
    }

    protected override void OnExit(CharacterView view, CharacterModel model)
    {
        // The racer's id stays, so leaving and coming back does not hit it again.
    }

    #endregion
}
