namespace Shared.Database.Game
{
    /// <summary>
    /// Stage record, with NpcIdList kept as a single string rather than an array.
    /// </summary>
    public class StageDTO : MasterVO
    {
        public int Id;
        public int BgId;
        public string NpcIdList;
        public int GoalGimmickId;
    }
}
