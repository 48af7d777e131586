/*
 * Holds the game master data as twenty table accessors and runs the same lifecycle steps across
 * all of them. Init creates an accessor for each table and must run first, because every other
 * method calls straight into those properties, which stay null until Init assigns them. The caches
 * are then filled either from the database through CacheFromDB or from a JSON document keyed by
 * each table's name through CacheFromJson. SaveAllCache writes each table's cache back. Each
 * method walks the tables in the same order, so a new table needs a property, a line in each of
 * the four methods, and the same position in each.
 */
using System.Collections.Generic;
namespace Shared.Database.Game
{
    /// <summary>
    /// ゲームマスタモデル
    /// </summary>
    public class GameMasterModel : MasterModel
    {
        protected override MasterType _masterType { get; } = MasterType.Game;

        /// <summary>
        /// Setters are private, so only this class (in practice Init) can swap these instances;
        /// outside code can read the tables but cannot replace them.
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

        /// <summary>
        /// These lists are expression-bodied, so each read goes to the accessor's current Values
        /// rather than a stored snapshot, and they follow any reload. Reading one before Init
        /// throws because the accessor is still null. Only seven tables get such a shortcut; the
        /// others are reached through their accessor properties.
        /// </summary>
        public IReadOnlyList<SkinDTO> Skins => Skin.Values;
        public IReadOnlyList<StageDTO> Stages => Stage.Values;
        public IReadOnlyList<StageOrderDTO> StageOrders => StageOrder.Values;
        public IReadOnlyList<FieldDTO> Fields => Field.Values;
        public IReadOnlyList<GimmickDTO> Gimmicks => Gimmick.Values;
        public IReadOnlyList<AfterGimmickDTO> AfterGimmicks => AfterGimmick.Values;
        public IReadOnlyList<NpcDTO> NpcDTOs => Npc.Values;

        /// <summary>
        /// Calling Init again replaces every accessor with a new instance, so data cached in the
        /// old instances is no longer reachable through this model until a cache method runs again.
        /// </summary>
        public override void Init()
        {
            Word = new WordDAO();
            Parameter = new ParameterDAO();
            AbTest = new AbTestDAO();
            SdkIds = new SdkIdsDAO();
            TenjinEvent = new TenjinEventDAO();
            Push = new PushDAO();
            IapProduct = new IapProductDAO();
            StageOrder = new StageOrderDAO();
            Stage = new StageDAO();
            StageContent = new StageContentDAO();
            Field = new FieldDAO();
            Gimmick = new GimmickDAO();
            AfterGimmick = new AfterGimmickDAO();
            GoalGimmick = new GoalGimmickDAO();
            Npc = new NpcDAO();
            NpcName = new NpcNameDAO();
            Bg = new BgDAO();
            Skin = new SkinDAO();
            BoxCoin = new BoxCoinDAO();
            GdprPartnerLink = new GdprPartnerLinkDAO();
        }

        /// <summary>
        /// Loads each table from its database records into its in-memory cache one after another;
        /// if one load throws, the tables after it in this list are not reached.
        /// </summary>
        public override void CacheFromDB()
        {
            Word.Record2Cache();
            Parameter.Record2Cache();
            AbTest.Record2Cache();
            SdkIds.Record2Cache();
            TenjinEvent.Record2Cache();
            Push.Record2Cache();
            IapProduct.Record2Cache();
            StageOrder.Record2Cache();
            Stage.Record2Cache();
            StageContent.Record2Cache();
            Field.Record2Cache();
            Gimmick.Record2Cache();
            AfterGimmick.Record2Cache();
            GoalGimmick.Record2Cache();
            Npc.Record2Cache();
            NpcName.Record2Cache();
            Bg.Record2Cache();
            Skin.Record2Cache();
            BoxCoin.Record2Cache();
            GdprPartnerLink.Record2Cache();
        }

        /// <summary>
        /// Each table reads its own section of the JSON, looked up by its TableName, so the
        /// document's top-level keys must match those names. How a missing key is handled depends
        /// on the indexer and on that accessor's CacheFromJson.
        /// </summary>
        protected override void CacheFromJson(JsonNode json)
        {
            Word.CacheFromJson(json[Word.TableName]);
            Parameter.CacheFromJson(json[Parameter.TableName]);
            AbTest.CacheFromJson(json[AbTest.TableName]);
            SdkIds.CacheFromJson(json[SdkIds.TableName]);
            TenjinEvent.CacheFromJson(json[TenjinEvent.TableName]);
            Push.CacheFromJson(json[Push.TableName]);
            IapProduct.CacheFromJson(json[IapProduct.TableName]);
            StageOrder.CacheFromJson(json[StageOrder.TableName]);
            Stage.CacheFromJson(json[Stage.TableName]);
            StageContent.CacheFromJson(json[StageContent.TableName]);
            Field.CacheFromJson(json[Field.TableName]);
            Gimmick.CacheFromJson(json[Gimmick.TableName]);
            AfterGimmick.CacheFromJson(json[AfterGimmick.TableName]);
            GoalGimmick.CacheFromJson(json[GoalGimmick.TableName]);
            Npc.CacheFromJson(json[Npc.TableName]);
            NpcName.CacheFromJson(json[NpcName.TableName]);
            Bg.CacheFromJson(json[Bg.TableName]);
            Skin.CacheFromJson(json[Skin.TableName]);
            BoxCoin.CacheFromJson(json[BoxCoin.TableName]);
            GdprPartnerLink.CacheFromJson(json[GdprPartnerLink.TableName]);
        }

        /// <summary>
        /// Saves each table's cache through its accessor in the same order used for loading; as
        /// with the other loops, an exception stops the remaining tables from being saved.
        /// </summary>
        protected override void SaveAllCache()
        {
            Word.SaveAll();
            Parameter.SaveAll();
            AbTest.SaveAll();
            SdkIds.SaveAll();
            TenjinEvent.SaveAll();
            Push.SaveAll();
            IapProduct.SaveAll();
            StageOrder.SaveAll();
            Stage.SaveAll();
            StageContent.SaveAll();
            Field.SaveAll();
            Gimmick.SaveAll();
            AfterGimmick.SaveAll();
            GoalGimmick.SaveAll();
            Npc.SaveAll();
            NpcName.SaveAll();
            Bg.SaveAll();
            Skin.SaveAll();
            BoxCoin.SaveAll();
            GdprPartnerLink.SaveAll();
        }
    }
}
