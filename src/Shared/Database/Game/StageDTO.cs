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
        /// <summary>Above 0 for a boost stage, which starts the run boosted.</summary>
        public int BoostType;
        /// <summary>4 keeps a normal stage out of the random draw.</summary>
        public int StageType;
        public int CustomerDesignId;
        public bool blueSea;
        public bool greenSea;
        /// <summary>Suffix of the stage's field and gimmick prefab names.</summary>
        public int stageIndex;
        public int endBgmId;
        /// <summary>Prefab of the goal gimmick.</summary>
        public string endGimmickPrefabParent;
        public int endGimmickOptionItemId;


        /// <summary>The stage's id, as the stage builder names it.</summary>
        public int stageId => Id;
    }
}
