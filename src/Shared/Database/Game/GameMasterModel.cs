namespace Shared.Database.Game
{
    /// <summary>
    /// ゲームマスタモデル
    /// </summary>
    public class GameMasterModel : MasterModel
    {
        /// <summary>
        /// This property is getter-only, so its value can only be set while this class is being
        /// constructed and stays fixed for the model's lifetime.
        /// </summary>
        protected override MasterType _masterType { get; }

        /// <summary>
        /// Each table is read-only to callers. The private setters mean only this class can replace
        /// a table, so outside code keeps the same table it was handed until this model swaps it.
        /// </summary>
        public WordDAO Word { get; private set; }
        public ParameterDAO Parameter { get; private set; }
        public AbTestDAO AbTest { get; private set; }
        public SdkIdsDAO SdkIds { get; private set; }
        public TenjinEventDAO TenjinEvent { get; private set; }
        public PushDAO Push { get; private set; }
        public IapProductDAO IapProduct { get; private set; }
        public StageOrderDAO StageOrder { get; private set; }
        public StageDAO Stage { get; private set; }
        public StageContentDAO StageContent { get; private set; }
        public FieldDAO Field { get; private set; }
        public GimmickDAO Gimmick { get; private set; }
        public AfterGimmickDAO AfterGimmick { get; private set; }
        public GoalGimmickDAO GoalGimmick { get; private set; }
        public NpcDAO Npc { get; private set; }
        public NpcNameDAO NpcName { get; private set; }
        public BgDAO Bg { get; private set; }
        public SkinDAO Skin { get; private set; }
        public BoxCoinDAO BoxCoin { get; private set; }
        public GdprPartnerLinkDAO GdprPartnerLink { get; private set; }

        public override void CacheFromDB()
        {
        }

        protected override void CacheFromJson(JsonNode json)
        {
        }

        protected override void SaveAllCache()
        {
        }
    }
}
