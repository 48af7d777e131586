/*
 * Holds the version master data: the minimum app versions and update links for each platform, and
 * the master versions released for each app version. VersionMasterModel creates its two DAOs in
 * Init and later fills their caches, either from the local DB or from an API JSON object keyed by
 * table name. It then saves both caches. Init must run first, because every other method uses the
 * DAO properties it sets.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UniRx;

namespace Shared.Database.Version
{
    /// <summary>DB version_masterのDTO</summary>
    public class VersionInfoDTO : MasterVO
    {
        public int Id;

        /// <summary>iOSアプリ 最低バージョン</summary>
        public string MinVersionIos;

        /// <summary>Androidアプリ 最低バージョン</summary>
        public string MinVersionAndroid;

        /// <summary>iOS強制アップデートリンク</summary>
        public string ForceUpdateLinkIos;

        /// <summary>Android強制アップデートリンク</summary>
        public string ForceUpdateLinkAndroid;

        /// <summary>起動ごとにアップデートするかどうか</summary>
        public int EveryTimeUpdate;
    }

    /// <summary>リリース済みマスター情報のDTO</summary>
    public class ReleasedMasterDTO : MasterVO
    {
        public int Id;

        /// <summary>アプリバージョン</summary>
        public string AppVersion;

        /// <summary>iOSマスターバージョン</summary>
        public int IosMasterVersion;

        /// <summary>Androidマスターバージョン</summary>
        public int AndroidMasterVersion;
    }

    /// <summary>
    /// バージョンのマスターモデル
    /// </summary>
    public class VersionMasterModel : MasterModel
    {
        /// <summary>
        /// Returns default(MasterType), the enum's zero value.
        /// </summary>
        protected override MasterType _masterType => default;
        public VersionInfoDAO VersionInfo { get; private set; }
        public ReleasedMasterDAO ReleasedMaster { get; private set; }

        /// <summary>
        /// Init only constructs the DAOs and loads no rows. Calling the caching or saving methods
        /// before Init dereferences null properties.
        /// </summary>
        public override void Init()
        {
            this.VersionInfo    = new VersionInfoDAO();
            this.ReleasedMaster = new ReleasedMasterDAO();
        }

        /// <summary>
        /// DBの値をキャッシュ
        /// </summary>
        public override void CacheFromDB()
        {
            // DBにあるすべてのレコードをキャッシュ
            this.VersionInfo.Record2Cache();
            this.ReleasedMaster.Record2Cache();
        }

        /// <summary>
        /// APIから取得した情報をDBにUPSERT、キャッシュ
        /// </summary>
        protected override void CacheFromJson(JsonNode json)
        {
            // Each DAO reads its own slice of the JSON, keyed by its TableName. The payload's keys
            // must therefore match those names exactly.
            this.VersionInfo.CacheFromJson(json[this.VersionInfo.TableName]);
            this.ReleasedMaster.CacheFromJson(json[this.ReleasedMaster.TableName]);
        }

        /// <summary>
        /// DB、キャッシュの保存
        /// </summary>
        protected override void SaveAllCache()
        {
            // Both tables are written one after the other, with VersionInfo first.
            this.VersionInfo.SaveAll();
            this.ReleasedMaster.SaveAll();
        }
    }
}
