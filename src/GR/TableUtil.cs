using System.Collections;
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
    }
}
