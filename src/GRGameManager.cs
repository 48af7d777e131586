using UnityEngine;
using UniRx;

using System.Collections;
using System.Collections.Generic;

public class GRGameManager : GRSingletonMonoBehaviour<GRGameManager>
{
	#region GRService

	public PlayerService PlayerService;
	public AdService AdService;
	public ParameterService ParameterService;
	public WordService WordService;
	public VersionService VersionService;
	public AnalyticsService AnalyticsService;
	public ReviewService ReviewService;
	public PushService PushService;
	public SkinService SkinService;
	public StageService StageService;
	public GDPRService GDPRService;
	public ABTestService ABTestService;
	public FirebaseService FirebaseService;

    #endregion
	public bool HasMasterCashe { get; set; } = false;
    public bool IsReboot { get; set; } = false;
    public bool IsInMaintenance { get; set; } = false;
    public bool IsInitialized { get; set; } = false;
    public bool IsInGamePause { get; set; } = false;
    private float _TimeScale = 1.0f;

    public float TimeScale
    {
        set
        {
            _TimeScale = value;
        }
        get
        {
            return _TimeScale;
        }
    }

    /// <summary>
    /// The game's start: the app singleton, kept across scenes, with its services, then InitSetting.
    /// </summary>
    [RuntimeInitializeOnLoadMethod]
    static void Boot()
    {
        var manager = new GameObject(nameof(GRGameManager)).AddComponent<GRGameManager>();
        DontDestroyOnLoad(manager.gameObject);
        manager.PlayerService = new PlayerService();
        manager.AdService = new AdService();
        manager.ParameterService = new ParameterService();
        manager.WordService = new WordService();
        manager.VersionService = new VersionService();
        manager.AnalyticsService = new AnalyticsService();
        manager.ReviewService = new ReviewService();
        manager.PushService = new PushService();
        manager.SkinService = new SkinService();
        manager.StageService = new StageService();
        manager.GDPRService = new GDPRService();
        manager.ABTestService = new ABTestService();
        manager.FirebaseService = new FirebaseService();
        PrefabManager.Instance.AddResources();
        manager.StartCoroutine(manager.InitSetting());
    }

    bool isSetting = false;
    public IEnumerator InitSetting()
    {
        isSetting = true;
        var watch = System.Diagnostics.Stopwatch.StartNew();

        yield return SceneChange.Instance.SingleLoad( Common.SceneName.BASE_SCENE );

        yield return null;

        yield return StartCoroutine(LoadMasterDataAsync(CustomAction.NullCallBack));
        PrefabManager.Instance.AddSkinModels();

        isSetting = false;

        Application.targetFrameRate = 60;
        FirebaseService.InitFirebaseSDK();
        AnalyticsService.InitAnalyticsSDK();
        AdService.LoadAdOnBoot();

        Debug.Log("[GameManager] Master Data Parse end. [Elapsed]" + watch.ElapsedMilliseconds);
        Debug.Log("[GameManager] Master Cache ok.");

        CasheData();
    }

    public IEnumerator LoadMasterDataAsync(System.Action failedCB)
    {
#if UNITY_EDITOR
        if (GRGameSettings.Instance.DataDownloadType == GRGameSettings.DarkMatterDataDownloadType.Debug)
        {
            GR.TableUtil.Instance.AllRead();
        }
        else
        {
            yield return StartCoroutine(GR.TableUtil.Instance.Load());
        }
#else
        yield return StartCoroutine(GR.TableUtil.Instance.Load());
#endif
    }

    void CasheData()
    {

        var final = (System.DateTime.UtcNow - new System.DateTime(1970, 1, 1)).TotalDays;

        Debug.Log("Final " + final);

        HasMasterCashe = true;
    }

    public void Reboot()
    {
        IsReboot = true;
        Observable.NextFrame().Subscribe(x => {
            SceneChange.Instance.SingleLoad(Common.SceneName.BASE_SCENE);
        });
    }

    public void OnApplicationPause(bool PauseStatus)
    {
        if (!isSetting)
        {
            if (PauseStatus)
            {
                ParameterService.Pause(Time.time);
            }
            else
            {
                StartCoroutine("OnResume");
            }
        }
    }

    IEnumerator OnResume()
    {
        yield return null;
        ParameterService.Resume(Time.time);

        if (ReviewService.CheckTime())
        {
            ReviewService.ManualReview(false);
        }
    }
}
