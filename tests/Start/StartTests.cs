/*
 * Drives the start scene through the game-test harness and checks its behaviour. Start() loads the
 * scene, Find looks objects up by hierarchy path, and Click presses buttons. Engine.Step and
 * Engine.RunSeconds advance frames and time, and Output collects the log text that the assertions
 * search. The tests cover first-launch consent, declined terms, a restart that skips saved
 * choices, data loading, pause timing and reboot.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
    /// <summary>
    /// Popups are found by the names of their instantiated copies, which carry the "(Clone)"
    /// suffix.
    /// </summary>
    const string Terms = "ConfirmationOfTermsPopup(Clone)";
    const string Gdpr = "GDPRConfigPopup(Clone)";

    [Fact]
    public void FirstLaunchRunsTermsThenGdprThenCompletesTheProgressBar()
    {
        Start();
        Assert.Contains("Scene loaded: Start", Output.ToString());
        Assert.Null(Find(Gdpr));
        // Setting isOn fires the toggle's change event. The two steps after it give the terms
        // popup time to close and the next popup time to open.
        Find(Terms + "/_agreeAllToggle").GetComponent<Toggle>().isOn = true;
        Engine.Step(2);
        Assert.Null(Find(Terms));
        Assert.Equal(2, Find(Gdpr + "/_scrollViewContent").transform.childCount);
        Click(Gdpr + "/_scrollViewContent/Prefab_PartnerLinkCell(Clone)/_linkBtn");
        Assert.Contains("OpenURL http://127.0.0.1:8080/privacy/ads", Output.ToString());
        var bar = Find("Loading/_progress").GetComponent<Image>();
        Find(Gdpr + "/_shareMyDataToggle").GetComponent<Toggle>().isOn = true;
        Click(Gdpr + "/_closeBtn");
        // After 2.5 seconds the bar must be only partway full. Three more seconds (5.5 in total)
        // must fill it and hide Loading.
        Engine.RunSeconds(2.5f);
        Assert.InRange(bar.fillAmount, 0.3f, 0.7f);
        Engine.RunSeconds(3);
        Assert.Equal(1f, bar.fillAmount);
        Assert.False(Find("Loading").activeSelf);
        Assert.Contains("Tenjin: connect", Output.ToString());
        Assert.True(GameData.Instance.IsAgreePrivacy);
    }

    [Fact]
    public void NotAgreeingBlocksInputAndTheFlowGoesOn()
    {
        Start();
        Click(Terms + "/_closeBtn");
        Engine.Step(2);
        Assert.False(GameData.Instance.IsAgreePrivacy);
        // Closing without agreeing leaves this cover active, which is what blocks input.
        Assert.True(Find("ImmediatelyDeactivateController/_cover").activeSelf);
        Assert.NotNull(Find(Gdpr));
    }

    [Fact]
    public void ASecondRunSkipsWhatTheFirstSaved()
    {
        Start();
        Find(Terms + "/_agreeAllToggle").GetComponent<Toggle>().isOn = true;
        Engine.Step(2);
        Click(Gdpr + "/_closeBtn");
        Engine.RunSeconds(6);
        Restart(7);
        Assert.Null(Find(Terms));
        Assert.Null(Find(Gdpr));
        Assert.False(Find("Loading").activeSelf);
        Assert.Contains("Tenjin: opt out", Output.ToString());
    }

    [Fact]
    public void TheStartLoadsMasterAndPlayerData()
    {
        Start();
        Assert.True(GRGameManager.Instance.HasMasterCashe);
        Assert.Equal(4, GameService.Database.Stages.Count);
        Assert.Equal(1, GameService.Player.Info.CurrentStageNum);
        Assert.Contains("MAX: load rewarded ad android-rewarded", Output.ToString());
    }

    [Fact]
    public void PauseResumeAndReboot()
    {
        Start();
        var manager = GRGameManager.Instance;
        manager.OnApplicationPause(true);
        Engine.RunSeconds(1);
        manager.OnApplicationPause(false);
        Engine.Step(2);
        Assert.Equal(1f, manager.ParameterService.PausedTime, 1);
        var loading = Find("Loading");
        manager.Reboot();
        Engine.Step(3);
        Assert.True(manager.IsReboot);
        // The Unity object reference converts to false once its object is destroyed. So the old
        // Loading object must be gone, while a new one with a LoadingPresenter exists.
        Assert.False(loading);
        Assert.NotNull(Find("Loading").GetComponent<LoadingPresenter>());
        // The manager singleton survives the reboot.
        Assert.Same(manager, GRGameManager.Instance);
    }
}
