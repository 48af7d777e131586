using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Trap item that keeps a list of character ids.
/// </summary>
public class NeedleTrapItem : ItemBase
{
    #region 変数 (コード内変数)

    private readonly List<int> _hitData;

    #endregion

    #region プロパティ

    public override ItemType ItemType => default;

    #endregion

    #region メソッド

    /// <summary>
    /// Takes a character id, matching the ints kept in _hitData.
    /// </summary>
    public bool ExistCharacter(int id)
    {
        return default(bool);
    }

    protected override void OnInitialize()
    {
    }

    public QueueChecker QueueChecker { get; private set; }
    public Transform EndOfPoint { get; private set; }

    /// <summary>The trap's path: where racers queue and where the path ends.</summary>
    public void Init(QueueChecker queueChecker, Transform endOfPoint)
    {
        QueueChecker = queueChecker;
        EndOfPoint = endOfPoint;
    }

    protected override void OnHit(CharacterView view, CharacterModel model)
    {
    }

    protected override void OnExit(CharacterView view, CharacterModel model)
    {
    }

    #endregion
}
