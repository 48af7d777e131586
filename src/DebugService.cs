/*
 * Holds debug switches for test play as static members. Most of them are stored in PlayerPrefs as
 * 1/0 ints or strings, and each setter calls PlayerPrefs.Save at once so the value lasts across
 * launches. The manual clock is kept as a flag plus an offset in seconds stored as a string.
 */
using UnityEngine;

using System;

public static class DebugService
{
    const string IsManualDateTimeKey = "isManualDateTime"; //テストプレイで日時をいじるのに使用
    const string ManualDiffTimeKey = "manualDiffTime"; //差分時間

    public static bool IsManualDateTime()
    {
        // An unset key reads as 0 from PlayerPrefs, so this and every flag below stay false until
        // their setter runs.
        return PlayerPrefs.GetInt(IsManualDateTimeKey) == 1;
    }

    public static void SetManualDateTime(bool isManual, long manualDiffTIme)
    {
        PlayerPrefs.SetInt(IsManualDateTimeKey, isManual ? 1 : 0);
        PlayerPrefs.SetString(ManualDiffTimeKey, manualDiffTIme.ToString());

        PlayerPrefs.Save();
    }
    
    // --------------------------------
    // ↓ここからデバッグモードで利用できる便利機能達
    // --------------------------------
    
    // 商品スキップ
    private const string IsSkipPurchaseKey = "IsSkipPurchase";
    public static bool IsSkipPurchase    
    {
        get
        {
            return PlayerPrefs.GetInt(IsSkipPurchaseKey) == 1;
        }
        set
        {
            PlayerPrefs.SetInt(IsSkipPurchaseKey, value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// A plain static field that is never saved, so it goes back to false on every launch.
    /// </summary>
    public static bool isVisibleTapBtn;
    
    // 広告削除
    private const string IsDebugRemoveAdModeKey = "IsDebugRemoveAdMode";
    public static bool IsDebugRemoveAdMode    
    {
        get
        {
            return PlayerPrefs.GetInt(IsDebugRemoveAdModeKey) == 1;
        }
        set
        {
            PlayerPrefs.SetInt(IsDebugRemoveAdModeKey, value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }
    
    // Master更新強制
    private const string IsForceUpdateMasterKey = "IsForceUpdateMaster";
    public static bool IsForceUpdateMaster    
    {
        get
        {
            return PlayerPrefs.GetInt(IsForceUpdateMasterKey) == 1;
        }
        set
        {
            PlayerPrefs.SetInt(IsForceUpdateMasterKey, value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }
    
    // マスターENV
    private const string MasterEnvKey = "MasterEnv";
    public static string MasterEnv    
    {
        get
        {
            return PlayerPrefs.GetString(MasterEnvKey);
        }
        set
        {
            PlayerPrefs.SetString(MasterEnvKey, value);
            PlayerPrefs.Save();
        }
    }
    
    
    /// <summary>
    /// 保存されている時間の取得
    /// </summary>
    /// <summary>
    /// The manual clock: the game's time shifted by the saved offset (seconds). Setting it turns
    /// manual time on.
    /// </summary>
    public static DateTime ManualTime
    {
        get => TimeService.Instance.GetJstDateTime();
        // The offset is value minus the real JST time, truncated to whole seconds; for example, a
        // value 90.5 s ahead stores 90. Assigning this property always turns manual time on.
        set => SetManualDateTime(true, (long)(value - TimeService.Instance.GetRealJstDateTime()).TotalSeconds);
    }

    public static long GetManualDiffTime()
    {
        var manualDiffTimeString = PlayerPrefs.GetString(ManualDiffTimeKey);

        long manualDiffTime = 0;
        // An unset key yields an empty string, which leaves the offset at 0. A non-numeric string
        // would make long.Parse throw; SetManualDateTime writes the value with long.ToString.
        if (manualDiffTimeString != string.Empty)
            manualDiffTime = long.Parse(manualDiffTimeString);

        return manualDiffTime;
    }

    // Zombie絶対出現
    public static bool isZombie;
    

}
