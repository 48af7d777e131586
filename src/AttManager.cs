using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;

public class AttManager : AttSingletonMonoBehaviour<AttManager>
{
    #region public members

    public IObservable<AttStatusDto> AttPopupAsObservable => _attPopupSubject;

    #endregion


    #region private members

    /// <summary>
    /// For storing the current AttStatus
    /// Status of Apple App Tracking Authorization
    /// </summary>
    AttStatus _attStatus = AttStatus.NOT_DETERMINED;
    bool _isOpenTrackingSettings = false;
    UniRx.Subject<AttStatusDto> _attPopupSubject = new UniRx.Subject<AttStatusDto>();

    #endregion


    public void OnAttRequest()
    {
#if UNITY_EDITOR
        //EDITORはスキップ
        _attStatus = AttStatus.AUTHORIZED;
#elif UNITY_IOS
        Debug.Log("[Att] OnAttRequest Start");
        // Requesting ATT
        MessageHandler messageHandler = new MessageHandler {
            // Process result
            requestAuthorizationFinished = OnRequestAuthorizationFinished
        };
        SharedManager.requestAuthorization(messageHandler);
#else
        //UNITY_IOS以外はスキップ
        _attStatus = AttStatus.AUTHORIZED;
#endif
    }


    void OnRequestAuthorizationFinished(string status)
    {
        Debug.Log("[Att] OnRequestAuthorizationFinished status" + status);
        _attStatus = (AttStatus)Enum.Parse(typeof(AttStatus), status);
    }


    public AttStatus GetAttStatus()
    {
        Debug.Log("[Att] GetAttStatus status:" + _attStatus);
        return _attStatus;
    }

    
    public IEnumerator ShowAttPopup()
    {
        var attAuthStatus = GetAttStatus();

        //表示する必要がなければ即終了
        if (attAuthStatus != AttStatus.NOT_DETERMINED)
        {
            Debug.Log("[Att] ATTAuthStatus != NOT_DETERMINED");
            yield break;
        }

        var canRequestAtTrackingAuthorization = attAuthStatus == AttStatus.NOT_DETERMINED;

        var dto = new AttStatusDto {
            attStatus = attAuthStatus,
            isAuthorizationTriggered = canRequestAtTrackingAuthorization
        };

        _attPopupSubject.OnNext(dto);

        if (!canRequestAtTrackingAuthorization)
        {
            //ATT許諾を申請する余地がない場合は以降の処理を終了できる。
            yield break;
        }

        OnAttRequest();
    }

	
    public string GetIdfa()
    {
        string idfa = SharedManager.getAdvertisingIdentifier();
        Debug.Log("[Att] GetIdfa idfa:" + idfa);

        return idfa;
    }


    /// <summary>
    /// ATTの認証を促す用のポップアップからの設定画面に行くボタンはこのメソッドを呼び出してください。
    /// </summary>
    public void OpenTrackingSettings()
    {
    }


    /// <summary>
    /// iOSバージョンの取得（小数点含める） e.g. Version14.2の場合は -> 14.2f
    /// </summary>
    /// <returns></returns>
    public float GetIosVersion()
    {
        return Utils.GetIosVersion();
    }


    #region Monobehaviour lifecycle

	
    void OnApplicationPause(bool pauseStatus)
    {
        // ポーズ状態のチェック & iOS version14以上 & 確認済み
        if (pauseStatus)
        {
            // pausing or pausedになったとき
            Debug.Log("[Att]OnApplicationPause true");
        }
        else
        {
            // resumingまたはrunningになったとき
            Debug.Log("[Att]OnApplicationPause false");
            Debug.Log("[Att]OnApplicationPause iOSversion:" + Utils.GetIosVersion());
            if (_isOpenTrackingSettings && Utils.GetIosVersion() >= 14f)
            {
                Debug.Log("[Att]OnApplicationPause StartCoroutine");
            }
        }
    }

    #endregion
}
