/*
 * Sends game analytics: named events and user properties through GA4Extensions, stage-clear events
 * through Tenjin, and consent choices to Firebase Analytics' consent mode. Event names passed to
 * SendEvent get a Game prefix before sending, and the raw name is written to the Unity log.
 * Per-day play and start-up counters live in the persisted PlayerAnalyticsDTO. Each counter update
 * compares the stored date with today's JST date, resets or increments the count, and saves it
 * through UserService.SavePersistent. Tenjin events are chosen from the TenjinEvent table of the
 * game database.
 */
using Cysharp.Threading.Tasks;
using System;
using System.Collections;
using System.Collections.Generic;
using Shared.Database.Game;
using Shared.Database.Player;
using System.Linq;
using System.Collections.Concurrent;
using UnityEngine;
using Firebase.Analytics;


public class AnalyticsService
{
    /// <summary>
    /// Start of play as Unix seconds, taken from TimeService when InitPlayStartAt runs.
    /// </summary>
    private long _playStartAt;
    private bool _isLoadRemoteConfig;

    private IDisposable _timeoutDisposable;
    /// <summary>
    /// Read from the game database on every access, so it always reflects the current TenjinEvent
    /// table.
    /// </summary>
    private IReadOnlyList<TenjinEventDTO> _tenjinEvents => GameService.Database.TenjinEvent.Values;
    
    /// <summary>
    /// Fetched from UserService on each access rather than cached, so AppStartCount reads the
    /// latest stored counter.
    /// </summary>
    private PlayerAnalyticsDTO _playerAnalytics => UserService.Instance.GetUser<PlayerAnalyticsDTO>();
    public int AppStartCount => _playerAnalytics.AppStartCount;

    public readonly static string PlayCount = AnalyticsDefine.PlayCount;
    public readonly static string StartUpCount = AnalyticsDefine.StartUpCount;
    public readonly static string Reward = AnalyticsDefine.Reward;
    public readonly static string Ads = AnalyticsDefine.Ads;

    public void InitAnalyticsSDK()
    {
    }

    public void InitPlayStartAt()
    {
        _playStartAt = TimeService.Instance.GetUnixTimeSeconds();
    }

    /// <summary>
    /// The event goes out as AnalyticsDefine.Game + "_" + name, but the log shows only the raw
    /// name; for example, "clear" is logged while Game + "_clear" is sent.
    /// </summary>
    public void SendEvent(string name)
    {
        GA4Extensions.Event(GetEventName(name));
        AnalyticsLog(name);
    }

    public void SendResultStage(int orderId, ResultType type)
    {
        // Uses the StageResult name as it is, without the Game prefix, and carries the stage order
        // id and the enum's name as its two parameters.
        GA4Extensions.Event(AnalyticsDefine.StageResult, new Dictionary<string, object>
        {
            {AnalyticsDefine.Stage, orderId},
            {AnalyticsDefine.Result, type.ToString() }
        });
    }

    public void SendEvent(string name, string paramName, string paramVal)
    {
        GA4Extensions.Event(GetEventName(name), new Dictionary<string, object>
        {
            {paramName, paramVal}
        });
        AnalyticsLog(name + " : " + paramName + " , " + paramVal);
    }

    /// <summary>
    /// Daily play counter. If the stored date is not today's JST date, the count restarts at 1;
    /// otherwise it grows by one. The result is saved and set as the PlayCount user property.
    /// Example: a stored 3 from today gives 4 and property "4"; a stored 3 from yesterday gives 1
    /// and property "1".
    /// </summary>
    public void SendPlayCountEvent()
    {
        var user = UserService.Instance.GetUser<PlayerAnalyticsDTO>();
        var today = TimeService.Instance.GetJstDateTime();
        var lastUpdatedAt = user.PlayCountUpdatedAt;
        if (!TimeService.Instance.IsSameDate(lastUpdatedAt, today))
        {
            UserService.Instance.SavePersistent(user =>
            {
                var dto = user.GetOrAddData<PlayerAnalyticsDTO>();
                dto.InGamePlayCount = 1;
                dto.PlayCountUpdatedAt = today;
            });
            GA4Extensions.SetUserProperty(PlayCount, "1");
        }
        else
        {
            UserService.Instance.SavePersistent(user =>
            {
                var dto = user.GetOrAddData<PlayerAnalyticsDTO>();
                dto.InGamePlayCount += 1;
                dto.PlayCountUpdatedAt = today;
                // Set inside the save callback so the property gets the count just incremented
                // there.
                GA4Extensions.SetUserProperty(PlayCount, dto.InGamePlayCount.ToString());
            });
        }
    }

    /// <summary>
    /// Same daily reset-or-increment scheme as SendPlayCountEvent, applied to AppStartCount and
    /// StartUpCountUpdatedAt and reported as the StartUpCount user property.
    /// </summary>
    public void SendStartUpCountEvent()
    {
        var user = UserService.Instance.GetUser<PlayerAnalyticsDTO>();
        var today = TimeService.Instance.GetJstDateTime();
        var lastUpdatedAt = user.StartUpCountUpdatedAt;
        if (!TimeService.Instance.IsSameDate(lastUpdatedAt, today))
        {
            UserService.Instance.SavePersistent(user =>
            {
                var dto = user.GetOrAddData<PlayerAnalyticsDTO>();
                dto.AppStartCount = 1;
                dto.StartUpCountUpdatedAt = today;
            });
            GA4Extensions.SetUserProperty(StartUpCount, "1");
        }
        else
        {
            UserService.Instance.SavePersistent(user =>
            {
                var dto = user.GetOrAddData<PlayerAnalyticsDTO>();
                dto.AppStartCount += 1;
                dto.StartUpCountUpdatedAt = today;
                GA4Extensions.SetUserProperty(StartUpCount, dto.AppStartCount.ToString());
            });
        }
    }

    public void SendShowMaxDebugMenuEvent()
    {
        GA4Extensions.Event(AnalyticsDefine.ShowMaxDebugMenu, new Dictionary<string, object>());
    }

    private string GetEventName(string name)
    {
        return AnalyticsDefine.Game + "_" + name;
    }

    private void AnalyticsLog(string text)
    {
        Debug.Log($"AnalyticsLog:{text}");
    }

    // リモートコンフィグ読み込み時
    public void OnRemoteConfigsUpdate()
    {
        SetMasterEnvCustomDimension01(GameService.Instance.CurrentMasterEnv);
        SetMasterEnvCustomDimension02(GameService.Instance.MasterEnv);
   }

    public void SetMasterEnvCustomDimension01(string masterEnv)
    {
    }

    public void SetMasterEnvCustomDimension02(string masterEnv)
    {
    }

    public string GetABTestingMasterEnv(string masterEnv)
    {
        // The timeout is disposed only when the remote-config flag is set and a timeout exists;
        // masterEnv is returned unchanged in every case.
        if (_isLoadRemoteConfig && _timeoutDisposable != null)
        {
            _timeoutDisposable.Dispose();
        }
        CoroutineRunner.Instance.StartCoroutine(RemoteConfigsReady());
        return masterEnv;
    }

    public IEnumerator RemoteConfigsReady()
    {
        yield return null;
    }

    public string GetRemoteConfigValue(string key, string defaltValue)
    {
        return null;
    }

    /// <summary>
    /// Updates the same counter and date as SendStartUpCountEvent but sets no user property. The
    /// last update date is read before saving, and the same-day check runs inside the save
    /// callback.
    /// </summary>
    public void IncreaseAppStartCount()
    {
        var user = UserService.Instance.GetUser<PlayerAnalyticsDTO>();
        var today = TimeService.Instance.GetJstDateTime();
        var lastUpdatedAt = user.StartUpCountUpdatedAt;

        UserService.Instance.SavePersistent(user =>
        {
            var dto = user.GetOrAddData<PlayerAnalyticsDTO>();

            if (!TimeService.Instance.IsSameDate(lastUpdatedAt, today))
            {
                dto.AppStartCount = 1;
                dto.StartUpCountUpdatedAt = today;
            }
            else
            {
                dto.AppStartCount += 1;
                dto.StartUpCountUpdatedAt = today;
            }
        });
    }

    /// <summary>
    /// Tenjin ステージクリアイベント
    /// </summary>
    public void SendTenjinClearEvent(int orderId)
    {
        // Only rows whose transaction name is the clear event are considered. Every such row with
        // a matching order id is sent, so duplicate rows send duplicate events, and no match sends
        // nothing.
        foreach (var tenjinEventDto in _tenjinEvents.Where(e => e.TransactionName == TenjinAnalyticsDefine.TenjinClearEvent))
        {
            if (orderId == tenjinEventDto.OrderId)
            {
                Tenjin.getInstance(TenjinAnalyticsDefine.ApiKey).SendEvent(tenjinEventDto.TransactionName, tenjinEventDto.ValueName);
            }
        }
    }

    public void SendShowAds(AdsType type)
    {
        
    }
    
    public void SendInterType(InterType type)
    {
        
    }
    
    public void SendRewardType(RewardType type)
    {

    }

    public void SendStartEvent(int orderId)
    {
    }

    public void SendClearEvent(int orderId)
    {
    }

    public void SendLoseEvent(int orderId)
    {
    }

    public void SendInGameInter(int orderId)
    {
    }
    
    public void SendPlayTime(int orderId, int time)
    {
    }
    
    public void SendGimmickCount(int orderId, int count)
    {
    }

    /// <summary>
    /// GDPR consent to ads and analytics, given to Firebase Analytics' consent mode.
    /// </summary>
    public void LogGDPRAdConsent(bool isAdConsent)
    {
        // Only AdStorage is included here; the other ad consent types are set by LogGDPRAdUserData
        // and analytics storage by LogGDPRAnalyticsConsent.
        FirebaseAnalytics.SetConsent(new Dictionary<ConsentType, ConsentStatus> { { ConsentType.AdStorage, ToStatus(isAdConsent) } });
    }

    public void LogGDPRAdUserData(bool isAdUserData, bool isAdPersonalisation)
    {
        FirebaseAnalytics.SetConsent(new Dictionary<ConsentType, ConsentStatus>
        {
            { ConsentType.AdUserData, ToStatus(isAdUserData) },
            { ConsentType.AdPersonalization, ToStatus(isAdPersonalisation) },
        });
    }

    public void LogGDPRAnalyticsConsent(bool isAnalytics)
    {
        FirebaseAnalytics.SetConsent(new Dictionary<ConsentType, ConsentStatus> { { ConsentType.AnalyticsStorage, ToStatus(isAnalytics) } });
    }

    /// <summary>
    /// Attribution (Tenjin's tracking) may start only with the player's consent.
    /// </summary>
    public void ActivateAttributionTracking(bool isActive)
    {
        AnalyticsLog("attribution tracking " + (isActive ? "on" : "off"));
    }

    /// <summary>
    /// true maps to Granted and false to Denied.
    /// </summary>
    private static ConsentStatus ToStatus(bool granted) => granted ? ConsentStatus.Granted : ConsentStatus.Denied;

    public void SendSkinPossessionCount(int count)
    {
        Debug.Log($"スキン個数:{count}");
    }
}
