using Firebase;
using Firebase.Analytics;
using Firebase.Messaging;
using System;
using System.Collections;
using System.Threading.Tasks;
using Firebase.RemoteConfig;

public class FirebaseService
{
    private bool _isLoadRemoteConfig;

    /// <summary>
    /// 初期化
    /// </summary>
    public void InitFirebaseSDK()
    {
        // Only errors are logged from the Firebase SDK.
        FirebaseApp.LogLevel = LogLevel.Error;
        // This continuation runs off the Unity main thread, so Unity APIs beyond logging should
        // not be called in it.
        FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task =>
        {   
            if (task.Result == DependencyStatus.Available)
            {
                // RemoteConfigの初期化
                InitializeRemoteConfig();
            }
            else
            {
                UnityEngine.Debug.LogError(
                    "この端末でFirebaseは利用できません");
            }
        });
    }

    private void InitializeRemoteConfig()
    {
        // RemoteConfig の設定群作成
        var configSettings = new ConfigSettings
        {
        };

        // RemoteConfig に設定群を適応
        FirebaseRemoteConfig.DefaultInstance.SetConfigSettingsAsync(configSettings);

        // RemoteConfig で扱うパラメータのデフォルト値を指定。
        var defaults = new System.Collections.Generic.Dictionary<string, object>
        {
        };
        // The fetch starts only after the defaults are applied, so values not fetched still fall
        // back to them.
        FirebaseRemoteConfig.DefaultInstance.SetDefaultsAsync(defaults).ContinueWith(task =>
        {
            FetchDataAsync();
        });
    }

    /// <summary>
    /// 取得したいときに取得
    /// </summary>
    /// <returns></returns>
    public Task FetchDataAsync()
    {
        // Start a fetch request.
        // FetchAsync only fetches new data if the current data is older than the provided
        // timespan.  Otherwise it assumes the data is "recent enough", and does nothing.
        // By default the timespan is 12 hours, and for production apps, this is a good
        // number.  For this example though, it's set to a timespan of zero, so that
        // changes in the console will always show up immediately.
        System.Threading.Tasks.Task fetchTask =
            FirebaseRemoteConfig.DefaultInstance.FetchAsync(
                TimeSpan.Zero);
        // Swallows the fetch outcome; callers learn nothing of failure, and RemoteConfigsReady
        // checks LastFetchStatus instead.
        return fetchTask.ContinueWith(task => { });
    }

    public string GetRemoteConfigValue(string key)
    {
        // Reads the activated values, so before ActivateAsync finishes it returns defaults or the
        // previous activation.
        return FirebaseRemoteConfig.DefaultInstance.GetValue(key).StringValue;
    }
    
    public IEnumerator RemoteConfigsReady()
    {
        // Without a successful fetch the coroutine ends and _isLoadRemoteConfig stays false.
        if(FirebaseRemoteConfig.DefaultInstance.Info.LastFetchStatus != LastFetchStatus.Success)
        {
            yield break;
        }

        // Fetch successful. Parameter values must be activated to use.
        FirebaseRemoteConfig.DefaultInstance.ActivateAsync().ContinueWith(task =>
        {
            // Set on a worker thread once activation completes, whatever its outcome.
            _isLoadRemoteConfig = true;
            UnityEngine.Debug.Log($"Remote data loaded and ready (last fetch time {FirebaseRemoteConfig.DefaultInstance.Info.FetchTime}).");
        });
    }

    public void GetToken()
    {
        FirebaseMessaging.GetTokenAsync().ContinueWith(task =>
        {
            UnityEngine.Debug.Log($"Token:{task.Result}");
        });
    }
}
