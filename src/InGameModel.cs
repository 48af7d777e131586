using Shared.Database.Game;

/// <summary>
/// Outside code can change ResultType only through SetResultType; Order and Stage are set only
/// inside this class.
/// </summary>
public class InGameModel
{
    #region プロパティ

    public ResultType ResultType { get; private set; }

    public StageOrderDTO Order { get; private set; }

    public StageDTO Stage { get; private set; }

    #endregion

    #region メソッド

    public void SetResultType(ResultType resultType)
    {
    }

    #endregion
}
