using UnityEngine;

namespace UtilsRecord
{
    /// <summary>
    /// The switches kept by key (PlayerPrefs) and the skin the player wears (player data).
    /// </summary>
    public static class UserData
    {
        public static GameMode GameMode => (GameMode)PlayerPrefs.GetInt(UserKeys.GameModeType);

        public static (int AssetId, string AssetBundleName) CurrentUsingSkin =>
            (GameService.Player.Info.PlayerSkinId, PlayerPrefs.GetString(UserKeys.UsingSkinAssetBundleName));

        public static int GetInt(string key) => PlayerPrefs.GetInt(key);

        public static void SetString(string key, string value) => PlayerPrefs.SetString(key, value);

        public static void DeleteKey(string key) => PlayerPrefs.DeleteKey(key);
    }
}
