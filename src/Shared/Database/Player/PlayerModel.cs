using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using Cysharp.Threading.Tasks;
using UnityEngine;
using System.Data;

namespace Shared.Database.Player
{
    /// <summary>DB player_infoのDTO</summary>
    public class PlayerInfoDTO : PlayerBaseDTO
    {
        public int Id;

        /// <summary>過去のアプリバージョン</summary>
        public string OldAppVersion;

        /// <summary>ゲームバージョン</summary>
        public int GameVersion;

        /// <summary>効果音の音量</summary>
        public float SeVolume;

        /// <summary>BGMの音量</summary>
        public float BgmVolume;

        /// <summary>アプリレビュー有効無効</summary>
        public bool EnableReview;

        /// <summary>通知有効無効</summary>
        public bool EnableNoti;

        /// <summary>サウンド有効無効</summary>
        public bool EnableSound;

        /// <summary>バイブレーション有効無効</summary>
        public bool EnableVibe;

        /// <summary>プレイヤーが保持する鍵の数</summary>
        public int Key;

        /// <summary>プレイヤーが保持する金貨の数</summary>
        public int Coin;

        /// <summary>初回レビュー判定</summary>
        public bool IsFirstReview;

        /// <summary>レビュー用のゲームクリア回数</summary>
        public int ClearCountForReview;

        /// <summary>チュートリアル判定</summary>
        public bool IsTutorial;

        /// <summary>Push通知アラートページ表示</summary>
        public bool IsPushOnAppealed;

        /// <summary>プレイヤー名</summary>
        public string PlayerName;

        /// <summary>利用規約に同意判定</summary>
        public bool IsAgreeServiceTerms;

        /// <summary>最終フルスクリーン広告表示時間</summary>
        public long LastFullScreenAdWatchedAt;

        /// <summary>マスター環境</summary>
        public string MasterEnv;

        /// <summary>現在のステージ数</summary>
        public int CurrentStageNum;

        /// <summary>プレイヤースキンID</summary>
        public int PlayerSkinId;

        /// <summary>プレイヤー通常スキンの獲得に必要な器の数</summary>
        public int PlayerNormalSkinParamCount;

        /// <summary>選択中のプレイヤーアイテムID</summary>
        public int PlayerItemId;

        /// <summary>プレイヤーアイテム獲得に必要な器の数</summary>
        public int PlayerItemParamCount;

        /// <summary>ゲーム開始日時</summary>
        public long GameStartedAt;

        /// <summary>計測値送信可能判定</summary>
        public bool IsShareMyData;

        /// <summary>初回起動判定</summary>
        public bool IsLaunchFirst;

        /// <summary>最終送信済スタートの順序ID</summary>
        public int LastSendStartOrderId;

        /// <summary>スキン解放アラート表示回数</summary>
        public int SkinAppealCount;

        /// <summary>Seconds played in stages</summary>
        public int PlayTime;
    }

    /// <summary>analytics_infoのDTO</summary>
    public class PlayerAnalyticsDTO : PlayerBaseDTO
    {
        public int Id;

        /// <summary>ゲーム内プレイ回数</summary>
        public int InGamePlayCount;

        /// <summary>ゲーム外スキン解放施行回数</summary>
        public int OutGameStartUpCount;

        /// <summary>ゲーム外スキン解放回数</summary>
        public int OutGameSkinUnlockCount;

        /// <summary>アプリ起動回数</summary>
        public int AppStartCount;

        /// <summary>The day InGamePlayCount was last counted</summary>
        public DateTime PlayCountUpdatedAt;

        /// <summary>The day AppStartCount was last counted</summary>
        public DateTime StartUpCountUpdatedAt;
    }

    /// <summary>player_skinのDTO</summary>
    public class PlayerSkinDTO : PlayerBaseDTO
    {
        public int Id;

        /// <summary>スキンID</summary>
        public int SkinId;
    }

    /// <summary>
    /// プレイヤー情報DB
    /// table：player_info
    /// </summary>
    public class PlayerInfoDAO : PlayerBaseDAO<PlayerInfoDTO>
    {
        public override string TableName => "player_info";
        /// <summary>
        /// default is false, so this table is not marked as single-column.
        /// </summary>
        protected override bool _isSingleCol => default;
        protected override void SetAllColumn()
        {
            SetFieldColumns();
        }

        /// <summary>
        /// This maps one DataRow into a PlayerInfoDTO; each field takes the column of its name.
        /// </summary>
        protected override PlayerInfoDTO Row2DTO(DataRow row) => base.Row2DTO(row);

        /// <summary>
        /// First launch: one row of default settings. A saved row is kept.
        /// </summary>
        public override void Init()
        {
            Cache = new List<PlayerInfoDTO>
            {
                new PlayerInfoDTO { Id = 1, SeVolume = 1f, BgmVolume = 1f, EnableReview = true, EnableNoti = true, EnableSound = true, EnableVibe = true, IsLaunchFirst = true, CurrentStageNum = 1, PlayerSkinId = 1 }
            };
            base.Init();
        }
    }

    /// <summary>
    /// プレイヤー解析情報DB
    /// table：analytics_info
    /// </summary>
    public class PlayerAnalyticsDAO : PlayerBaseDAO<PlayerAnalyticsDTO>
    {
        public override string TableName => "analytics_info";
        /// <summary>
        /// default is false here as well, as for player_info.
        /// </summary>
        protected override bool _isSingleCol => default;
        protected override void SetAllColumn()
        {
            SetFieldColumns();
        }

        /// <summary>
        /// This maps one analytics_info row to its counters. Counter fields are int, so any column
        /// read into them must fit 32 bits.
        /// </summary>
        protected override PlayerAnalyticsDTO Row2DTO(DataRow row) => base.Row2DTO(row);

        /// <summary>
        /// First launch: one row of zero counters. A saved row is kept.
        /// </summary>
        public override void Init()
        {
            Cache = new List<PlayerAnalyticsDTO> { new PlayerAnalyticsDTO { Id = 1 } };
            base.Init();
        }
    }

    /// <summary>
    /// プレイヤー持ってるスキン情報DB
    /// table：player_skin
    /// </summary>
    public class PlayerSkinDAO : PlayerBaseDAO<PlayerSkinDTO>
    {
        public override string TableName => "player_skin";
        /// <summary>
        /// default is false, as for the other player tables.
        /// </summary>
        protected override bool _isSingleCol => default;
        protected override void SetAllColumn()
        {
            SetFieldColumns();
        }

        /// <summary>
        /// Each player_skin row becomes one PlayerSkinDTO holding an Id and a SkinId.
        /// </summary>
        protected override PlayerSkinDTO Row2DTO(DataRow row) => base.Row2DTO(row);

        /// <summary>
        /// First launch: the player owns the first skin. Saved skins are kept.
        /// </summary>
        public override void Init()
        {
            Cache = new List<PlayerSkinDTO> { new PlayerSkinDTO { Id = 1, SkinId = 1 } };
            base.Init();
        }
    }

    /// <summary>
    /// プレイヤー情報のモデル
    /// </summary>
    public class PlayerModel : BaseModel
    {
        /// <summary>
        /// The three player table accessors have private setters. Only PlayerModel assigns them;
        /// everything else only reads them.
        /// </summary>
        public PlayerInfoDAO PlayerInfo { get; private set; }
        public PlayerAnalyticsDAO PlayerAnalytics { get; private set; }
        public PlayerSkinDAO PlayerSkin { get; private set; }
        /// <summary>
        /// Makes the three tables and seeds them on first launch; saved rows are kept and cached.
        /// </summary>
        public override void Init()
        {
            this.PlayerInfo      = new PlayerInfoDAO();
            this.PlayerAnalytics = new PlayerAnalyticsDAO();
            this.PlayerSkin      = new PlayerSkinDAO();
            this.PlayerInfo.Init();
            this.PlayerAnalytics.Init();
            this.PlayerSkin.Init();
        }

        /// <summary>
        /// DBの値をキャッシュ
        /// </summary>
        public override void CacheFromDB()
        {
            // dbにあるすべてのレコードをキャッシュ
            this.PlayerInfo.Record2Cache();
            // The tables are cached in a fixed order: player_info, then analytics_info, then
            // player_skin. An exception from an earlier call leaves the later caches unfilled.
            this.PlayerAnalytics.Record2Cache();
            // The player's skins are read as a whole set every time, not one skin at a time.
            this.PlayerSkin.Record2Cache();
        }

        /// <summary>
        /// The first row of the table whose rows are T; a blank row is added when it has none.
        /// </summary>
        public T GetOrAddData<T>() where T : PlayerBaseDTO, new()
        {
            var dao = new object[] { this.PlayerInfo, this.PlayerAnalytics, this.PlayerSkin }.OfType<PlayerBaseDAO<T>>().First();
            if (dao.Values.Count == 0)
                dao.Add(new T());
            return dao.Values[0];
        }

        /// <summary>
        /// Writes every cached row of the three tables.
        /// </summary>
        public void SaveAll()
        {
            this.PlayerInfo.SaveAll();
            this.PlayerAnalytics.SaveAll();
            this.PlayerSkin.SaveAll();
        }
    }
}
