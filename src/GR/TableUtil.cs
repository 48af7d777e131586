using System.Collections;
using System.IO;
using System.Linq;
using Shared.Database.Game;
using Shared.Database.Version;
using UnityEngine;

namespace GR
{
    /// <summary>
    /// The master data loader: downloads the version and game masters (from the master URL that
    /// the settings name, else the data shipped with the game) into the local database, then
    /// caches them. GameMaster is the one owner of master data.
    /// </summary>
    public class TableUtil
    {
        public static TableUtil Instance { get; } = new TableUtil();

        public VersionMasterModel VersionMaster { get; private set; }
        public GameMasterModel GameMaster { get; private set; }

        public IEnumerator Load()
        {
            var url = GRGameSettings.Instance.MasterUrl;
            VersionMaster = new VersionMasterModel();
            VersionMaster.Init();
            GameMaster = new GameMasterModel();
            GameMaster.Init();

            yield return VersionMaster.Download(url, () => Debug.LogError("[TableUtil] version master download failed"));
            yield return GameMaster.Download(url, () => Debug.LogError("[TableUtil] game master download failed"));

            VersionMaster.CacheFromDB();
            GameMaster.CacheFromDB();
            Debug.Log($"[TableUtil] master data loaded: {GameMaster.Stage.Values.Count} stages, {GameMaster.Skin.Values.Count} skins");
        }

        /// <summary>The debug menu's check: downloads both masters again from the master URL into the local database.</summary>
        public IEnumerator Download()
        {
            var url = GRGameSettings.Instance.MasterUrl;
            Debug.Log($"[TableUtil] checking master data at {url}");
            yield return VersionMaster.Download(url, () => Debug.LogError("[TableUtil] version master download failed"));
            yield return GameMaster.Download(url, () => Debug.LogError("[TableUtil] game master download failed"));
            Debug.Log("[TableUtil] master data downloaded");
        }

        /// <summary>Reads the downloaded master data from the local database into the caches.</summary>
        public void Apply()
        {
            VersionMaster.CacheFromDB();
            GameMaster.CacheFromDB();
            Debug.Log($"[TableUtil] master data applied: {GameMaster.Stage.Values.Count} stages");
        }

        /// <summary>The master version: the next start downloads the masters again.</summary>
        public void ResetVersion()
        {
            DebugService.IsForceUpdateMaster = true;
            Debug.Log("[TableUtil] master version reset");
        }

        public string GetVersions()
        {
            return string.Join(",", VersionMaster.ReleasedMaster.Values.Select(e => e.AndroidMasterVersion));
        }

        /// <summary>Deletes the local database file that the downloads filled.</summary>
        public void DeleteFiles()
        {
            // Closed first: the next use opens a new file.
            Shared.Database.SQLiteHelper.Instance.Close();
            File.Delete(Shared.Database.SQLiteHelper.Define.DatabasePath);
            Debug.Log("[TableUtil] master data files deleted");
        }
    }
}
