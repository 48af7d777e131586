using System;
using UnityEngine;
using UnityEngine.UI;
using UtilsRecord;
using UniRx;
using Cysharp.Threading.Tasks;
using UI.Popup;
using AppUtils;
using System.Linq;
using Logger = AppUtils.Logger;

public class SettingPanel : MonoBehaviour
{
    [SerializeField]
    private Button _settingBtn;

    void Start()
    {
        // Players in the GDPR time zone get the GDPR flow.
        _settingBtn.onClick.AddListener(() =>
        {
            if (GRGameManager.Instance.GDPRService.IsGDPRTimeZone)
                ShowGDPRConfigPopup();
            else
                ShowConfigPopup();
        });
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void ShowConfigPopup()
    {
        bool isShowDataSetting = (CanvasManager.GetStageID() == 0 || UserData.GameMode == GameMode.Lobby) && UserData.GetInt(UserKeys.IsDataLinked) == 0;
        
        if(isShowDataSetting)
        {
            var popup = this.ShowMessage(new ConfigMsg(), "DataSetting");
            popup.OpenCallBack += () =>
            {
                popup.OnClickDataSetting.Subscribe(_ =>
                {
                    if(CanvasManager.GetStageID() == 0 || UserData.GameMode == GameMode.Lobby)
                    {
#if UNITY_EDITOR
                        CanvasManager.SetLeaderBoard(true);
                        CanvasManager.PushCanvas(SceneName.dorbetorAccountInfoPanel);
#endif
                        Instantiate(Resources.Load<GameObject>("Prefab/Popup/" + Popup.GDPRConfigPopup));
                    }
                    else
                    {
                        this.ShowMessage(new ShowTextMsg("こちらのボタンでは、ホームから遷移してください", 180), "ConfigShowText");
                    }
                }).AddTo(this);
            };
            

            popup.OnDispose.Subscribe(_ =>
            {
                var popup2 = this.ShowMessage(new ConfigMsg(), "PopupConfigPopup");
                popup2.OpenCallBack += () =>
                {
                    var stageId = CanvasManager.GetStageID();
                    if(stageId > 0 || UserData.GetInt(UserKeys.isTutorial) < 6)
                        popup2.SetIsDisableButton(true, true);
                    
                    popup2.OnQuitGame.Subscribe(_ =>
                    {
                        if(UserData.GetInt(UserKeys.GameModeType) == (int)GameMode.Normal)
                        {
                            UtilsRecord.UserData.SetString(UserKeys.SelectSkin, "BoyBrown");
                            UtilsRecord.UserData.DeleteKey(UserKeys.BestLevel);
                        }
                        else
                        {
                            UtilsRecord.UserData.SetString(UserKeys.SelectSkin, "BoyBeginner");
                        }
                        UtilsRecord.UserData.DeleteKey(UserKeys.LevelId);
                        UtilsRecord.UserData.DeleteKey(UserKeys.LoginedLevelId);
                        UtilsRecord.UserData.DeleteKey(UserKeys.RingCount);
                        UtilsRecord.UserData.DeleteKey(UserKeys.LifeCount);
                        UtilsRecord.UserData.DeleteKey(UserKeys.StageResultJson);
                        UtilsRecord.UserData.DeleteKey(UserKeys.FirstLogined);
                        UtilsRecord.UserData.DeleteKey(UserKeys.NowGaming);
                        User.DeleteData();

                        UserOperation.CleanUserInfo();

                        // ロビー画面に更新
                        LoadingController.Instance.InvokeUnloadStageScene().Forget(_ =>
                        {
                            // 画面上のオブジェクトを削除
                            var objects = GameObjectUtils.FindAll<Canvas>(x => x.CompareTag(Tags.Canvas))
                                .Concat(GameObjectUtils.FindAll(x => x.CompareTag(Tags.Player)))
                                .Concat(GameObjectUtils.FindAll(x => x.CompareTag(Tags.Stage)))
                                .Concat(GameObjectUtils.FindAll(x => x.CompareTag(Tags.Background)))
                                .Concat(GameObjectUtils.FindAll(x => x.CompareTag(Tags.StageCameras))).ToList();

                            foreach (var go in objects)
                            {
                                GameObject.Destroy(go);
                            }

                            LoadingController.Instance.InvokeLoadLobbyScene().Forget();
                        });
                    }).AddTo(this);
                    
                    popup2.OnCancel.Subscribe(_ =>
                    {
                        SoundManager.Instance.StopBgm(true);
                        SoundManager.Instance.PlayBgm(AudioName.StageBgm);
                    });
                };
            }).AddTo(this);
        }
        else
        {
            var popup2 = this.ShowMessage(new MsgConfigPopup(), "PopupConfigPopup");
            popup2.OpenCallBack += () =>
            {
                var stageId = CanvasManager.GetStageID();
                if(stageId > 0 || UserData.GetInt(UserKeys.isTutorial) < 6)
                    popup2.SetIsDisableButton(true, false);
                    
                popup2.OnQuitGame.Subscribe(_ =>
                {
                    if(UserData.GetInt(UserKeys.GameModeType) == (int)GameMode.Normal)
                    {
                        UtilsRecord.UserData.SetString(UserKeys.SelectSkin, "BoyBrown");
                        UtilsRecord.UserData.DeleteKey(UserKeys.BestLevel);
                    }
                    else
                    {
                        UtilsRecord.UserData.SetString(UserKeys.SelectSkin, "BoyBeginner");
                    }
                    UtilsRecord.UserData.DeleteKey(UserKeys.LevelId);
                    UtilsRecord.UserData.DeleteKey(UserKeys.LoginedLevelId);
                    UtilsRecord.UserData.DeleteKey(UserKeys.RingCount);
                    UtilsRecord.UserData.DeleteKey(UserKeys.LifeCount);
                    UtilsRecord.UserData.DeleteKey(UserKeys.StageResultJson);
                    UtilsRecord.UserData.DeleteKey(UserKeys.FirstLogined);
                    UtilsRecord.UserData.DeleteKey(UserKeys.NowGaming);
                    UtilsRecord.UserData.DeleteKey(UserKeys.IsDataLinked);

                    User.DeleteData();
                    Logger.Instance.AccessLog("ACCESS_LOG_QUIT", AccessLogDTO.Init());
                    UserOperation.CleanUserInfo();

                    // ロビー画面に更新
                    LoadingController.Instance.InvokeUnloadStageScene().Forget(_ =>
                    {
                        // 画面上のオブジェクトを削除
                        var objects = GameObjectUtils.FindAll<Canvas>(x => x.CompareTag(Tags.Canvas))
                            .Concat(GameObjectUtils.FindAll(x => x.CompareTag(Tags.Player)))
                            .Concat(GameObjectUtils.FindAll(x => x.CompareTag(Tags.Stage)))
                            .Concat(GameObjectUtils.FindAll(x => x.CompareTag(Tags.Background)))
                            .Concat(GameObjectUtils.FindAll(x => x.CompareTag(Tags.StageCameras))).ToList();

                        foreach (var go in objects)
                        {
                            GameObject.Destroy(go);
                        }

                        LoadingController.Instance.InvokeLoadLobbyScene().Forget();
                    });
                }).AddTo(this);
                
                popup2.OnCancel.Subscribe(_ =>
                {
                    SoundManager.Instance.StopBgm(true);
                    SoundManager.Instance.PlayBgm(AudioName.StageBgm);
                });

            };
        }
    }
    
    private void ShowGDPRConfigPopup()
    {
        bool isShowDataSetting = (CanvasManager.GetStageID() == 0 || UserData.GameMode == GameMode.Lobby) && UserData.GetInt(UserKeys.IsDataLinked) == 0;
        
        if(isShowDataSetting)
        {
            var popup = this.ShowMessage(new ConfigMsg(), "DataSetting");
            popup.OpenCallBack += () =>
            {
                popup.OnClickDataSetting.Subscribe(_ =>
                {
                    if(CanvasManager.GetStageID() == 0 || UserData.GameMode == GameMode.Lobby)
                    {
#if UNITY_EDITOR
                        CanvasManager.SetLeaderBoard(true);
                        CanvasManager.PushCanvas(SceneName.dorbetorAccountInfoPanel);
#endif
                        Instantiate(Resources.Load<GameObject>("Prefab/Popup/" + Popup.GDPRConfigPopup));
                    }
                    else
                    {
                        this.ShowMessage(new ShowTextMsg("こちらのボタンでは、ホームから遷移してください", 180), "ConfigShowText");
                    }
                }).AddTo(this);
            };
            

            popup.OnDispose.Subscribe(_ =>
            {
                var popup2 = this.ShowMessage(new ConfigMsg(), "PopupConfigPopup");
                popup2.OpenCallBack += () =>
                {
                    var stageId = CanvasManager.GetStageID();
                    if(stageId > 0 || UserData.GetInt(UserKeys.isTutorial) < 6)
                        popup2.SetIsDisableButton(true, false);
                    
                    popup2.OnQuitGame.Subscribe(_ =>
                    {
                        if(UserData.GetInt(UserKeys.GameModeType) == (int)GameMode.Normal)
                        {
                            UtilsRecord.UserData.SetString(UserKeys.SelectSkin, "BoyBrown");
                            UtilsRecord.UserData.DeleteKey(UserKeys.BestLevel);
                        }
                        else
                        {
                            UtilsRecord.UserData.SetString(UserKeys.SelectSkin, "BoyBeginner");
                        }
                        UtilsRecord.UserData.DeleteKey(UserKeys.LevelId);
                        UtilsRecord.UserData.DeleteKey(UserKeys.LoginedLevelId);
                        UtilsRecord.UserData.DeleteKey(UserKeys.RingCount);
                        UtilsRecord.UserData.DeleteKey(UserKeys.LifeCount);
                        UtilsRecord.UserData.DeleteKey(UserKeys.StageResultJson);
                        UtilsRecord.UserData.DeleteKey(UserKeys.FirstLogined);
                        UtilsRecord.UserData.DeleteKey(UserKeys.NowGaming);
                        User.DeleteData();

                        UserOperation.CleanUserInfo();

                        LoadingController.Instance.InvokeUnloadStageScene().Forget(_ =>
                        {
                            // 画面上のオブジェクトを削除
                            var objects = GameObjectUtils.FindAll<Canvas>(x => x.CompareTag(Tags.Canvas))
                                .Concat(GameObjectUtils.FindAll(x => x.CompareTag(Tags.Player)))
                                .Concat(GameObjectUtils.FindAll(x => x.CompareTag(Tags.Stage)))
                                .Concat(GameObjectUtils.FindAll(x => x.CompareTag(Tags.Background)))
                                .Concat(GameObjectUtils.FindAll(x => x.CompareTag(Tags.StageCameras))).ToList();

                            foreach (var go in objects)
                            {
                                GameObject.Destroy(go);
                            }

                            LoadingController.Instance.InvokeLoadLobbyScene().Forget();
                        });
                    }).AddTo(this);
                    
                    popup2.OnCancel.Subscribe(_ =>
                    {
                        SoundManager.Instance.StopBgm(true);
                        SoundManager.Instance.PlayBgm(AudioName.StageBgm);
                    });

                };
            }).AddTo(this);
        }
        else
        {
            var popup2 = this.ShowMessage(new MsgConfigPopup(), "PopupConfigPopup");
            popup2.OpenCallBack += () =>
            {
                var stageId = CanvasManager.GetStageID();
                if(stageId > 0 || UserData.GetInt(UserKeys.isTutorial) < 6)
                    popup2.SetIsDisableButton(true, false);
                    
                popup2.OnQuitGame.Subscribe(_ =>
                {
                    if(UserData.GetInt(UserKeys.GameModeType) == (int)GameMode.Normal)
                    {
                        UtilsRecord.UserData.SetString(UserKeys.SelectSkin, "BoyBrown");
                        UtilsRecord.UserData.DeleteKey(UserKeys.BestLevel);
                    }
                    else
                    {
                        UtilsRecord.UserData.SetString(UserKeys.SelectSkin, "BoyBeginner");
                    }
                    UtilsRecord.UserData.DeleteKey(UserKeys.LevelId);
                    UtilsRecord.UserData.DeleteKey(UserKeys.LoginedLevelId);
                    UtilsRecord.UserData.DeleteKey(UserKeys.RingCount);
                    UtilsRecord.UserData.DeleteKey(UserKeys.LifeCount);
                    UtilsRecord.UserData.DeleteKey(UserKeys.StageResultJson);
                    UtilsRecord.UserData.DeleteKey(UserKeys.FirstLogined);
                    UtilsRecord.UserData.DeleteKey(UserKeys.NowGaming);
                    UtilsRecord.UserData.DeleteKey(UserKeys.IsDataLinked);

                    User.DeleteData();
                    Logger.Instance.AccessLog("ACCESS_LOG_QUIT", AccessLogDTO.Init());
                    UserOperation.CleanUserInfo();

                    // ロビー画面に更新
                    LoadingController.Instance.InvokeUnloadStageScene().Forget(_ =>
                    {
                        // 画面上のオブジェクトを削除
                        var objects = GameObjectUtils.FindAll<Canvas>(x => x.CompareTag(Tags.Canvas))
                            .Concat(GameObjectUtils.FindAll(x => x.CompareTag(Tags.Player)))
                            .Concat(GameObjectUtils.FindAll(x => x.CompareTag(Tags.Stage)))
                            .Concat(GameObjectUtils.FindAll(x => x.CompareTag(Tags.Background)))
                            .Concat(GameObjectUtils.FindAll(x => x.CompareTag(Tags.StageCameras))).ToList();

                        foreach (var go in objects)
                        {
                            GameObject.Destroy(go);
                        }

                        LoadingController.Instance.InvokeLoadLobbyScene().Forget();
                    });
                }).AddTo(this);
                
                popup2.OnCancel.Subscribe(_ =>
                {
                    SoundManager.Instance.StopBgm(true);
                    SoundManager.Instance.PlayBgm(AudioName.StageBgm);
                });

            };
        }
    }
}
