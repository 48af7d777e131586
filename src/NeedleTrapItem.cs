using System.Collections.Generic;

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

    protected override void OnHit(CharacterView view, CharacterModel model)
    {
    }

    protected override void OnExit(CharacterView view, CharacterModel model)
    {
    }

    #endregion
}
