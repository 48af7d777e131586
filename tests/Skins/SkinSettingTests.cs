/*
 * Drives the skin screen and the settings popup through the buttons a player taps, then reads the
 * player's saved data and the console output kept by the base class. OpenSkins saves a chosen coin
 * total before opening the skin view, so prices can be checked against a known balance. Press
 * skips any button that is not interactable, which lets tests press disabled buttons and assert
 * that nothing changed.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

public class SkinSettingTests : GameTest
{
    const string Skins = "InGame/_view/_skinView";
    /// <summary>
    /// Each SkinItem under this path is named after its skin.
    /// </summary>
    const string List = Skins + "/_scrollView/<Scroller>k__BackingField";

    /// <summary>
    /// Names come in hierarchy order, so tab checks cover order as well as content.
    /// </summary>
    static string[] Listed => Find(List).GetComponentsInChildren<SkinItem>().Select(i => i.name).ToArray();
    static Button Gacha(string skin) => Find(List + "/" + skin + "/_gachaBtn").GetComponent<Button>();
    /// <summary>
    /// Ownership is read from the skin service, not from what the list shows.
    /// </summary>
    static bool Owns(int skinId) => GRGameManager.Instance.SkinService.IsPlayerUnlock(skinId);

    static void OpenSkins(int coins)
    {
        FirstLaunch();
        // The total is saved before the view opens, so the view's coin text starts from it.
        GameService.Player.Info.Coin = coins;
        GameService.Player.Save();
        Press(Home + "/_skinBtn");
        Engine.Step();
    }

    /// <summary>Home's setting button, then the panel's, opens the settings popup.</summary>
    static void OpenSettings()
    {
        Press(Home + "/_settingBtn");
        Engine.Step();
        Press("InGame/_view/_settingPanel/_settingBtn");
        Engine.Step();
    }

    [Fact]
    public void TheSkinScreenListsItsTabsUnlocksByGachaAndTheChosenSkinIsWornAfterBack()
    {
        OpenSkins(150);
        Assert.True(Find(Skins).activeSelf);
        // The normal tab is the one shown when the view opens.
        Assert.Equal(new[] { "Runner", "Ninja", "Robot", "Pirate" }, Listed);
        Assert.Equal("150", Find(Skins + "/<CoinText>k__BackingField").GetComponent<Text>().text);
        Press(Skins + "/_specialTabBtn");
        Assert.Equal(new[] { "Golden", "Ghost" }, Listed);
        Press(Skins + "/_itemTabBtn");
        Assert.Equal(new[] { "Cap", "Wings", "Crown" }, Listed);
        Press(Skins + "/_normalTabBtn");
        // The gacha picks the first locked skin by release order and spends the pressed skin's price.
        Press(List + "/Ninja/_gachaBtn");
        Assert.True(Owns(2));
        // 150 coins less a price of 100 leaves 50, shown both in the data and in the coin text.
        Assert.Equal(50, GameService.Player.Info.Coin);
        Assert.Equal("50", Find(Skins + "/<CoinText>k__BackingField").GetComponent<Text>().text);
        Press(List + "/Ninja/_selectBtn");
        // Tabs pressed after the choice keep it.
        Press(Skins + "/_specialTabBtn");
        Press(Skins + "/_normalTabBtn");
        Press(Skins + "/<BackBtn>k__BackingField");
        // One second lets the back transition finish before the home panel is checked.
        Engine.RunSeconds(1);
        Assert.True(Find(Home).activeInHierarchy);
        Assert.False(Find(Skins).activeSelf);
        var skin = Find("CharacterManager/Player/Skin").GetComponent<CharacterSkin>();
        Assert.Equal("Ninja", skin.CurrentSkin.Name);
        // The worn model's first child is the instantiated skin prefab.
        Assert.Equal("SkinNinja(Clone)", skin.ModelObj.transform.GetChild(0).name);
    }

    [Fact]
    public void TooFewCoinsOrAnUnpaidPurchaseUnlocksNothing()
    {
        // 99 coins is one short of the 100 spent in the first test, so the Ninja gacha button is
        // disabled.
        OpenSkins(99);
        Assert.False(Gacha("Ninja").IsInteractable());
        // Press ignores the disabled button, so the coin total stays 99.
        Press(List + "/Ninja/_gachaBtn");
        Assert.False(Owns(2));
        Assert.Equal(99, GameService.Player.Info.Coin);
        // Special skins are store products: the billing answers unpaid.
        Press(Skins + "/_specialTabBtn");
        Press(Skins + "/<PurchaseSkinBtn>k__BackingField");
        Assert.False(Gacha("Golden").IsInteractable());
        Press(List + "/Golden/_gachaBtn");
        Assert.False(Owns(8));
    }

    [Fact]
    public void WithEveryNormalSkinOwnedTheGachaUnlocksNothingAndSpendsNothing()
    {
        OpenSkins(500);
        // Ids 2, 3 and 4 plus the skin owned at the start make the 4 counted below.
        foreach (var id in new[] { 2, 3, 4 }) GRGameManager.Instance.SkinService.CreatePlayerSkin(id);
        Press(List + "/Ninja/_gachaBtn");
        Assert.Equal(500, GameService.Player.Info.Coin);
        Assert.Equal(4, GRGameManager.Instance.SkinService.GetPlayerSkinListCount());
        Press(Skins + "/<UnlockSkinBtn>k__BackingField");
        // With nothing left to draw, no listed item shows its gacha button.
        Assert.All(Find(List).GetComponentsInChildren<SkinItem>(), i => Assert.False(i.transform.Find("_gachaBtn").gameObject.activeSelf));
    }

    [Fact]
    public void SettingsToggleSoundAndVibrationForGoodOpenTheLinksAndTheGdprPopup()
    {
        FirstLaunch();
        OpenSettings();
        Press("DataSetting/_soundBtn");
        Press("DataSetting/_soundBtn"); // a second tap within 0.1 s is dropped
        // Waiting 0.2 s puts the next tap past the 0.1 s window.
        Engine.RunSeconds(0.2f);
        Press("DataSetting/_vibeBtn");
        Press("DataSetting/_termsOfUseBtn");
        Engine.RunSeconds(0.2f);
        Press("DataSetting/_privacyPolicyBtn");
        Engine.RunSeconds(0.2f);
        Press("DataSetting/_contactUsBtn");
        Engine.RunSeconds(0.2f);
        PlayerPrefs.SetInt(GDPRDefine.SetGDPRDataCollectionAllowKey, 1); // a player who shared
        Press("DataSetting/_dataSettingBtn");
        Engine.Step();
        Assert.True(Find("GDPRConfigPopup(Clone)/_shareMyDataToggle").GetComponent<Toggle>().isOn);
        Press("GDPRConfigPopup(Clone)/_closeBtn");
        var output = Output.ToString();
        Assert.Contains("OpenURL " + GRGameSettings.Instance.TermsOfUseUrl, output);
        Assert.Contains("OpenURL " + GRGameSettings.Instance.PrivacyPolicyUrl, output);
        Assert.Contains("OpenURL mailto:" + GDPRDefine.PartnerLinkMailAdress, output);
        // Restart boots again on the same data, so sound and vibration being off shows they were
        // saved.
        Restart(7);
        Assert.Contains("consent AdStorage=Granted", Output.ToString()); // the choice kept
        Assert.False(GameService.Player.Info.EnableSound);
        Assert.False(GameService.Player.Info.EnableVibe);
        // Only output after this point is searched, so earlier sound or vibration lines cannot
        // affect the checks.
        var before = Output.ToString().Length;
        SoundManager.Instance.Play(AudioName.Picked);
        VibratorFactory.GetVibrator().PlayVibrate(VibrateType.None);
        Assert.DoesNotContain("[Sound] play", Output.ToString().Substring(before));
        Assert.DoesNotContain("[Vibrate]", Output.ToString().Substring(before));
    }

    [Fact]
    public void QuitDeletesThePlayersDataAndTheNextStartIsAFirstLaunch()
    {
        OpenSkins(300);
        Press(List + "/Ninja/_gachaBtn");
        GameService.Player.Info.PlayerName = "Bob";
        GameService.Player.Save();
        Press(Skins + "/<BackBtn>k__BackingField");
        Engine.RunSeconds(1);
        OpenSettings();
        Press("DataSetting/_closeBtn");
        Engine.Step(2);
        Press("PopupConfigPopup/_quitBtn");
        // Three seconds let the quit delete the data and bring back the terms popup.
        Engine.RunSeconds(3);
        Assert.NotNull(Find("ConfirmationOfTermsPopup(Clone)"));
        Assert.False(PlayerPrefs.HasKey(GDPRDefine.SetGDPRDataCollectionAllowKey));
        Assert.True(GameService.Player.Info.IsLaunchFirst);
        Assert.True(GameService.Player.Info.Coin == 0 && string.IsNullOrEmpty(GameService.Player.Info.PlayerName));
        // One skin remains: the one owned at the start.
        Assert.Equal(1, GRGameManager.Instance.SkinService.GetPlayerSkinListCount());
        // A second boot still opens on the terms popup with one skin, so the deletion was saved.
        Restart(3);
        Assert.NotNull(Find("ConfirmationOfTermsPopup(Clone)"));
        Assert.Equal(1, GRGameManager.Instance.SkinService.GetPlayerSkinListCount());
    }
}
