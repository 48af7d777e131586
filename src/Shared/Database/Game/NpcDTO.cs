/*
 * A data row of integer block counts, float rates and speeds, a move limit, and colony and
 * reaction ids.
 */
namespace Shared.Database.Game;

public class NpcDTO : MasterVO
{
    public int Id;
    public int ResearchMinBlockCount;
    public int ResearchMaxBlockCount;
    public int LimitBlockCount;
    public int ResearchNearBlockCount;
    public int ResearchFarBlockCount;
    public float PickUpRate;
    public float MoveSpeed;
    public float ChangeDirectionSpeed;
    public float ChaseProbability;
    public int NextGimmickMoveLimit;

    /// <summary>
    /// Returns MoveSpeed as stored, with no scaling applied.
    /// </summary>
    public float GetMoveSpeed() => MoveSpeed;

    // The reaction the racer shows on the result.
    public int colony_id;
    public int reaction_id;
}
