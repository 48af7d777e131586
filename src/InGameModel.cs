/*
 * Holds the state of a stage in play: ResultType, Order and Stage can be set only inside the
 * class, while the public reactive fields notify their subscribers when their values change.
 */
using Shared.Database.Game;
using UniRx;

public class InGameModel
{
    #region プロパティ

    public ResultType ResultType { get; private set; }

    public StageOrderDTO Order { get; private set; }

    public StageDTO Stage { get; private set; }

    // Reactive stage state that InGamePresenter reads and writes.
    public IntReactiveProperty stage = new IntReactiveProperty();
    public BoolReactiveProperty cleared = new BoolReactiveProperty();
    /// <summary>
    /// Holds the default InGameState value until something writes to it.
    /// </summary>
    public ReactiveProperty<InGameState> state = new ReactiveProperty<InGameState>();
    public BoolReactiveProperty autoNext = new BoolReactiveProperty();
    public BoolReactiveProperty readyToProgressNextStage = new BoolReactiveProperty();
    public IntReactiveProperty currentStageProgress = new IntReactiveProperty();

    #endregion

    #region メソッド

    public void SetResultType(ResultType resultType)
    {
    }

    #endregion
}
