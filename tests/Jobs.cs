/*
 * Drives each player-facing feature end to end through World. Every test boots the host with Start
 * or Restart, types commands such as "MainMenuManager _PlayButton" or "wait 0.3" through Run, and
 * then reads the result back. It reads prefs with Pref, scene objects with Find, Shown and TextOf,
 * and captured console output. World's constructor empties the prefs and resets the store and
 * channel, so each test begins as a first install unless it sets prefs before Start. Several tests
 * call Start twice to check what survives a new launch. Prefs changed after Start only show up
 * after a wait or after reopening the panel that reads them.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test for each thing a player does, through the host's scenes and commands.
/// </summary>
public class Jobs : World
{
    /// <summary>
    /// The four prize panels the wheel can show; a finished spin must leave exactly one of them
    /// visible, checked with Assert.Single over Shown.
    /// </summary>
    static readonly string[] RewardPanels = { "grenadePanel", "cashPanel", "goldPanel", "energyPanel" };

    [Fact]
    public void Boot_KeepsScreenAwakeAndLoadsMainMenuAfterOneSecond()
    {
        // Set to 0 before booting, so the later equality can only pass if boot itself writes
        // NeverSleep.
        Screen.sleepTimeout = 0;
        Restart();
        // At 0.9 s the menu manager must not exist yet, and after 0.3 s more (1.2 s in all) the
        // main menu must be up, which brackets the one-second delay.
        Run("wait 0.9");
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
        Assert.Null(Find("MainMenuManager"));
        Run("wait 0.3");
        Assert.True(Shown("mainMenuPanel"));
    }

    [Fact]
    public void FirstPlayBonus_OncePerInstallWithOneAdsManagerKept()
    {
        Start();
        Assert.Equal(new[] { 250, 30, 50, 4, 6 }, new[] { "CASH", "GOLD", "ENERGY", "GRENADE", "HEALTHKIT" }.Select(Pref));
        // A second launch keeps the prefs, so the bonus must not be added again; the CASH check
        // after the reload shows it stayed at 250.
        Start();
        var kept = Find("Ads_Manager");
        // Reloading the menu scene within the same run: exactly one Ads_Manager may remain, and it
        // must be the object found before the reload.
        SceneManager.LoadScene("MainMenu");
        Run("wait 0.1");
        Assert.Equal(250, Pref("CASH"));
        Assert.Same(kept, Assert.Single(Engine.Objects, o => o.name == "Ads_Manager"));
    }

    [Fact]
    public void MainMenu_WritesFirstRunDefaultsAndShowsCurrenciesEveryFrame()
    {
        Start();
        // First-run defaults in the order of the key array, for example MUSIC and SOUND on (1) and
        // QUALITY at 0.
        Assert.Equal(new[] { 1, 1, 0, 1, 0, 1 }, new[] { "MUSIC", "SOUND", "QUALITY", "M1911DAMAGELEVEL", "M1911BURSTLEVEL", "AS50BURSTLEVEL" }.Select(Pref));
        Assert.Equal(new[] { "250", "30", "50" }, new[] { "cashText", "goldText", "energyText" }.Select(TextOf));
        // Changed in prefs with no button press; the label reading 99 after 0.1 s shows the
        // currencies are re-read every frame, not only once at start.
        PlayerPrefs.SetInt("GOLD", 99);
        Run("wait 0.1");
        Assert.Equal("99", TextOf("goldText"));
    }

    [Fact]
    public void MenuPanels_ShowOneAtATimeWithInterstitialsAndQuit()
    {
        Start();
        // The pairs run in sequence, so each button must show its own panel and also hide the one
        // the previous press opened: exactly one top-level active object whose name ends in Panel.
        foreach (var (button, panel) in new[] { ("_PlayButton", "modeSelectionPanel"), ("_SettingButton", "settingPanel"), ("_ProfileButton", "profilePanel"),
            ("_QuitButton", "quitPanel"), ("_DailyBonusButton", "dailyRewardPanel"), ("_SpinWheelButton", "spinWheelPanel"),
            ("_BackToMainMenu", "mainMenuPanel"), ("_BackFromMegaBundleButton", "mainMenuPanel") })
        {
            string output = Run("MainMenuManager " + button);
            Assert.Equal(new[] { panel }, Engine.Objects.Where(o => o.transform.parent == null && o.name.EndsWith("Panel") && o.activeSelf).Select(o => o.name));
            // Only the settings, daily bonus and spin wheel buttons log the "Android: ChaPing()"
            // line; the equality also fails if any other button logs it.
            Assert.Equal(button is "_SettingButton" or "_DailyBonusButton" or "_SpinWheelButton", output.Contains("Android: ChaPing()"));
        }
        bool quit = false;
        // The handler is removed right after the quit press, so it cannot fire again in a later
        // test.
        Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        Run("MainMenuManager _YesButton");
        Application.quitting -= onQuit;
        Assert.True(quit);
    }

    [Fact]
    public void NextPressed_OpensModeSelectionOnce()
    {
        // A saved NEXTBUTTONPRESSED flag makes the next launch open mode selection; the second
        // Start shows the flag is spent after one use.
        PlayerPrefs.SetInt("NEXTBUTTONPRESSED", 1);
        Start();
        Assert.True(Shown("modeSelectionPanel") && !Shown("mainMenuPanel"));
        Start();
        Assert.True(Shown("mainMenuPanel") && !Shown("modeSelectionPanel"));
    }

    [Fact]
    public void MusicAndSound_SavedMutedAndRestoredAtNextStart()
    {
        // Muting both saves 0 for MUSIC and SOUND. The next Start must mute the music again and
        // show both OFF buttons from those prefs alone, and a further press must unmute.
        Start("MainMenuManager _MusicButton musicOFFButton", "MainMenuManager _SoundButton soundOFFButton");
        Assert.Equal((0, 0), (Pref("MUSIC"), Pref("SOUND")));
        Assert.True(Find("BackgroundMusic").GetComponent<AudioSource>().mute);
        Start();
        Assert.True(Find("BackgroundMusic").GetComponent<AudioSource>().mute);
        Assert.True(Find("musicOFFButton").activeSelf && Find("soundOFFButton").activeSelf);
        Run("MainMenuManager _MusicButton musicOFFButton");
        Assert.False(Find("BackgroundMusic").GetComponent<AudioSource>().mute);
    }

    [Fact]
    public void Quality_SetSavedAndTogglesRestored()
    {
        // Level 2 is both saved and applied; after a restart only the third toggle, high, is on,
        // matching index 2 of low, medium, high.
        Start("MainMenuManager _SetQualitySetting 2");
        Assert.Equal((2, 2), (Pref("QUALITY"), QualitySettings.GetQualityLevel()));
        Start();
        Assert.Equal(new[] { false, false, true }, new[] { "low", "medium", "high" }.Select(n => Find(n).GetComponent<Toggle>().isOn));
    }

    [Fact]
    public void Shop_OverlaysWeaponPanelAndPausesItsScripts()
    {
        // The weapon panel is reached through level selection, and the shop opens over it. The
        // panel stays active, but both of its manager scripts are disabled until back is pressed.
        Start("levelSelectionPanel _NextButton", "MainMenuManager _ShopButton");
        var weapons = Find("weaponSelectionPanel");
        Assert.True(Shown("shopPanel") && weapons.activeSelf);
        Assert.False(weapons.GetComponent<WeaponShopManager>().enabled || weapons.GetComponent<WeaponUpgradeManager>().enabled);
        Run("MainMenuManager _BackFromShopButton");
        Assert.True(!Shown("shopPanel") && weapons.GetComponent<WeaponShopManager>().enabled && weapons.GetComponent<WeaponUpgradeManager>().enabled);
    }

    [Fact]
    public void FirstTimeReward_AddsAndFreeButtonsSetTheirFlags()
    {
        // Collecting the first-time reward adds the same amounts as the first-play bonus, doubling
        // each: cash 250 to 500, gold 30 to 60, and so on. The three free buttons only set their
        // flags on the manager instance.
        string output = Start("MainMenuManager _CollectFirstTimeRewardButton", "MainMenuManager _FreeCashButton", "MainMenuManager _FreeGoldButton", "MainMenuManager _FreeEnergyButton");
        Assert.Equal(new[] { 500, 60, 100, 8, 12 }, new[] { "CASH", "GOLD", "ENERGY", "GRENADE", "HEALTHKIT" }.Select(Pref));
        Assert.Contains("sound bonusClip", output);
        Assert.True(MainMenuManager.Instance.freeCash && MainMenuManager.Instance.freeGold && MainMenuManager.Instance.freeEnergy);
    }

    [Fact]
    public void Profile_SavesNameAndShowsStatistics()
    {
        // Statistics are stored before Start, so the profile panel reads them when it opens.
        PlayerPrefs.SetInt("KILLS", 7);
        PlayerPrefs.SetInt("PLAYERDEATH", 2);
        PlayerPrefs.SetInt("TOTALHEADSHOTS", 3);
        PlayerPrefs.SetInt("GUNSBOUGHT", 1);
        Start("profilePanel _SetPlayerName Ann", "MainMenuManager _ProfileButton");
        Assert.Equal("Ann", Find("name").GetComponent<InputField>().text);
        Assert.Equal(new[] { "7", "2", "3", "1" }, new[] { "kills", "playerDeath", "headShots", "gunsBought" }.Select(TextOf));
        // The name entered through the panel fills the name field; setting it again through the
        // manager writes PLAYERNAME.
        Run("MainMenuManager _SetPlayerName Bo");
        Assert.Equal("Bo", PlayerPrefs.GetString("PLAYERNAME"));
    }

    [Fact]
    public void ModeSelection_LockedModeStaysAndUnlockedOpensLevels()
    {
        // Mode 2 is still locked, so its button leaves mode selection up and logs the ChaPing
        // call.
        string output = Start("MainMenuManager _PlayButton", "modeSelectionPanel _ModeButton 2");
        Assert.True(Shown("modeSelectionPanel") && !Shown("levelSelectionPanel"));
        Assert.Contains("Android: ChaPing()", output);
        // The unlock only shows once the panel is reopened: going to levels for mode 1 and back
        // refreshes the lock images, clearing mode2's and keeping mode3's.
        PlayerPrefs.SetInt("MODE-2", 1);
        Run("modeSelectionPanel _ModeButton 1", "levelSelectionPanel _BackToModeSelectionButton");
        Assert.False(Find("mode2").transform.Find("LockImage").gameObject.activeSelf);
        Assert.True(Find("mode3").transform.Find("LockImage").gameObject.activeSelf);
        Run("modeSelectionPanel _ModeButton 2");
        Assert.True(Shown("levelSelectionPanel") && !Shown("modeSelectionPanel"));
    }

    [Fact]
    public void LevelSelection_PageLocksBriefingAndNext()
    {
        // Mode 2 opens the page for levels 11 to 20, and with LEVEL-13 saved, level 13 shows no
        // lock.
        PlayerPrefs.SetInt("MODE-2", 1);
        PlayerPrefs.SetInt("LEVEL-13", 1);
        Start("MainMenuManager _PlayButton", "modeSelectionPanel _ModeButton 2");
        Assert.True(Shown("level11_20Panel") && !Shown("level1_10Panel"));
        Assert.False(Find("level13").transform.Find("LockImage").gameObject.activeSelf);
        // Level 14 has no saved flag, so tapping it shows neither the next button nor the
        // briefing.
        Run("levelSelectionPanel _LevelButton 14");
        Assert.False(Shown("nextButton") || Shown("missionInfoText"));
        // After 0.1 s only 1 to 3 characters of the briefing are shown, and 2 s later it holds the
        // full text, so it is revealed a few characters at a time.
        Run("levelSelectionPanel _LevelButton 13", "wait 0.1");
        Assert.True(Shown("nextButton"));
        Assert.InRange(TextOf("missionInfoText").Length, 1, 3);
        Run("wait 2");
        Assert.Equal("10个敌人正向你靠近，小心。  ", TextOf("missionInfoText"));
        Run("levelSelectionPanel _NextButton");
        Assert.True(Shown("weaponSelectionPanel") && !Shown("levelSelectionPanel"));
    }

    [Fact]
    public void Loading_LoadsGameSceneAfterAboutHalfASecond()
    {
        // Showing the loading panel starts the game scene load: the scene is not there at 0.4 s
        // but is loaded by 0.5 s, with the menu's manager gone.
        Start("loadingPanel SetActive true", "wait 0.4");
        Assert.Null(Find("GameManager"));
        Run("wait 0.1");
        Assert.True(Shown("GameManager") && Find("MainMenuManager") == null);
    }

    [Fact]
    public void SpinWheel_FreeSpinCooldownPaidSpinVideoSpinAndCollect()
    {
        // A free spin settles within 6 s and opens the reward panel with one prize panel. FREESPIN
        // drops to 0 and a twelve-hour countdown starts, reading 11:59:5x a few seconds later.
        Start("MainMenuManager _SpinWheelButton", "wheel _FreeButton", "wait 6");
        Assert.True(Shown("rewardPanel"));
        Assert.Single(RewardPanels, Shown);
        Assert.Equal(0, Pref("FREESPIN"));
        Assert.StartsWith("11:59:5", TextOf("timeText"));
        // Sums all four prize keys, so the check works whichever prize came up.
        int Total() => Pref("CASH") + Pref("GOLD") + Pref("ENERGY") + Pref("GRENADE");
        int total = Total();
        Run("wheel _CollectButton");
        Assert.True(Total() > total && !Shown("rewardPanel"));

        // With FREESPIN at 0, the two presses together must cost exactly 5 gold.
        int gold = Pref("GOLD");
        Run("wheel _FreeButton", "wheel _SpinButton");
        Assert.Equal(gold - 5, Pref("GOLD"));
        Run("wait 6", "wheel _CollectButton", "wheel _WatchVideoButton", "wait 6");
        Assert.True(Shown("rewardPanel"));
        // GiveReward restores the free spin: FREESPIN is back to 1 and the timer reads 00:00:00.
        Run("wheel _CollectButton", "wheel GiveReward");
        Assert.Equal((1, "00:00:00"), (Pref("FREESPIN"), TextOf("timeText")));
    }

    [Fact]
    public void RewardedVideos_GiveCashGoldEnergy()
    {
        // Each video adds to the first-play bonus: cash 250 + 1200, gold 30 + 120, energy 50 + 50.
        Start("Ads_Manager WatchVideoCash", "Ads_Manager WatchVideoGOLD", "Ads_Manager WatchVideoENERGY");
        Assert.Equal(new[] { 1450, 150, 100 }, new[] { "CASH", "GOLD", "ENERGY" }.Select(Pref));
    }

    [Fact]
    public void WatchVideoLevel_UnlocksItsLevel()
    {
        // The button saves LEVEL-5 and hides its own object.
        Start("watchVideoLevel5 WatchVideoUnlockLevel");
        Assert.Equal(1, Pref("LEVEL-5"));
        Assert.False(Find("watchVideoLevel5").activeSelf);
    }

    [Fact]
    public void ButtonAD_MarksTheVideoWatched()
    {
        // With the shop open, the ad button writes 10 to isAdVideo.
        Start("MainMenuManager _ShopButton", "adButton AdClick");
        Assert.Equal(10, Pref("isAdVideo"));
    }

    [Fact]
    public void FullHealth_RestoresHealthInGameScene()
    {
        // Half a second after the loading panel the game scene is up; the video restores hitPoints
        // to 100 and the health bar to a full fillAmount of 1.
        Start("loadingPanel SetActive true", "wait 0.5", "fullHealthButton WatchVideoFullHealth");
        Assert.Equal(100f, Find("FPSPlayer").GetComponent<FPSPlayer>().hitPoints);
        Assert.Equal(1f, Find("healthFill").GetComponent<Image>().fillAmount);
    }

    [Fact]
    public void AndroidBridge_PassesEachCall()
    {
        // Each Ads_Manager command must reach the Android bridge, which logs "Android: name()".
        // The two arrays line up in order, but each call only has to appear somewhere in the
        // output.
        string output = Start("Ads_Manager Ad2Func", "Ads_Manager Ad3Func", "Ads_Manager AdBanner", "Ads_Manager ShowYs", "Ads_Manager KeFu",
            "Ads_Manager MoreGame", "Ads_Manager ExitCallBack", "Ads_Manager TimerAD", "Ads_Manager DeleteAllAD");
        foreach (var call in new[] { "ChaPing", "BtnChaPing", "ShowBanner", "showPrivacy", "KeFu", "MoreGame", "U3DToAndroidExit", "TimerAD", "DeleteAllAD" })
            Assert.Contains($"Android: {call}()", output);
    }

    [Theory]
    [InlineData("Vivo", true, false)]
    [InlineData("Oppo", true, true)]
    [InlineData("Other", false, false)]
    public void StoreChannel_AskedSavedAndShowsItsButtons(string channel, bool kefu, bool moreGame)
    {
        // IniVersion saves the ANDROID_CHANNEL value as VersionNum, and UpdateVersion shows
        // buttons by channel: Vivo shows only kefu, Oppo shows both, any other channel neither.
        Environment.SetEnvironmentVariable("ANDROID_CHANNEL", channel);
        Start("Ads_Manager WatchVideoCash", "AndroidObj IniVersion", "Ads_Manager UpdateVersion kefuButton moreGameButton");
        Assert.Equal(channel, PlayerPrefs.GetString("VersionNum"));
        Assert.Equal((kefu, moreGame), (Find("kefuButton").activeSelf, Find("moreGameButton").activeSelf));
    }

    [Fact]
    public void Purchase_GoesToTheStoreWhichAnswersUnpaid()
    {
        // The store is unpaid by default, so buying bundle_one fails and cash stays at the
        // first-play 250.
        string output = Start("MainMenuManager _CashBundle");
        Assert.Contains("OnPurchaseFailed: FAIL. Product: 'bundle_one'", output);
        Assert.Equal(250, Pref("CASH"));
    }

    [Fact]
    public void Sounds_PlayAtTheSavedSettingWithOneMusicControllerKept()
    {
        // With SOUND at its default of 1, each clip plays at volume 1 and, once muted, at 0.
        // Reloading the menu keeps one MusicController, and it still plays at the saved 0.
        string output = Start("MainMenuManager _PlayButton", "MusicController PlayPowerUpSound", "MusicController PlayHeadShotSound");
        Assert.Contains("sound buttonClip at volume 1", output);
        Assert.Contains("sound powerUpClip at volume 1", output);
        Assert.Contains("sound headShotClip at volume 1", output);
        Assert.Contains("sound buttonClip at volume 0", Run("MainMenuManager _SoundButton soundOFFButton"));
        SceneManager.LoadScene("MainMenu");
        Run("wait 0.1");
        Assert.Single(Engine.Objects, o => o.name == "MusicController");
        Assert.Contains("sound buttonClip at volume 0", Run("MainMenuManager _PlayButton"));
    }

    [Fact]
    public void MenuBackground_ScrollsByItsName()
    {
        // After one second, menuBackground1's texture has moved only along positive x and
        // menuBackground2's only along negative y.
        Start("wait 1");
        var first = Find("menuBackground1").GetComponent<Renderer>().material.GetTextureOffset("_MainTex");
        var second = Find("menuBackground2").GetComponent<Renderer>().material.GetTextureOffset("_MainTex");
        Assert.True(first.x > 0 && first.y == 0 && second.x == 0 && second.y < 0);
    }
}
