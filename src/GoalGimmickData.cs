/// <summary>
/// Placement data of a goal gimmick.
/// </summary>
public class GoalGimmickData
{
    public GoalGimmickTrnData gimmick_trn;
}
