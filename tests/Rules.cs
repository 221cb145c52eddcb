/*
 * Checks the edge rules behind player actions with World's Start and Run. It covers defaults that
 * must not overwrite saved values, a briefing interrupted while typing, the five-gold price of a
 * paid spin, what each prize panel grants, the twelve-hour cooldown, a video callback with no
 * handler and the paid store's grants. Prefs are set before Start when boot must read them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// The rules and error paths that the player's actions rest on.
/// </summary>
public class Rules : World
{
    [Fact]
    public void FirstRunDefaults_AreNotWrittenOverAChangedSetting()
    {
        // QUALITY is set by the button and the weapon level directly; the second launch must keep
        // 1 and 3 rather than restore the first-run 0s.
        Start("MainMenuManager _SetQualitySetting 1");
        PlayerPrefs.SetInt("M1911DAMAGELEVEL", 3);
        Start();
        Assert.Equal((1, 3), (Pref("QUALITY"), Pref("M1911DAMAGELEVEL")));
    }

    [Fact]
    public void Briefing_AnotherLevelTappedWhileTypingReplacesIt()
    {
        PlayerPrefs.SetInt("LEVEL-2", 1);
        // Level 1's briefing is still typing at 0.3 s when level 2 is tapped; after 2 s the field
        // holds level 2's briefing instead.
        Start("MainMenuManager _PlayButton", "modeSelectionPanel _ModeButton 1", "levelSelectionPanel _LevelButton 1", "wait 0.3", "levelSelectionPanel _LevelButton 2", "wait 2");
        Assert.Equal("6个敌人正向你靠近，小心。  .", TextOf("missionInfoText"));
    }

    [Fact]
    public void SpinWheel_PaidSpinNeedsFiveGold()
    {
        // MyFirstPlay is set before Start, so GOLD keeps the 4 written here; a paid spin is
        // refused, and no reward panel opens.
        PlayerPrefs.SetInt("MyFirstPlay", 1);
        PlayerPrefs.SetInt("GOLD", 4);
        Start("MainMenuManager _SpinWheelButton", "wheel _SpinButton", "wait 6");
        Assert.Equal(4, Pref("GOLD"));
        Assert.False(Shown("rewardPanel"));
    }

    [Fact]
    public void SpinWheel_EachPrizePanelCollectsItsPrize()
    {
        PlayerPrefs.SetInt("MyFirstPlay", 1);
        // 1000 gold pays for all 60 possible spins at 5 each (300 gold). The loop stops once all
        // four panels have come up, and each collect must add its fixed amount.
        PlayerPrefs.SetInt("GOLD", 1000);
        Start("MainMenuManager _SpinWheelButton");
        var prizes = new Dictionary<string, (string key, int amount)> { ["energyPanel"] = ("ENERGY", 10), ["goldPanel"] = ("GOLD", 5), ["cashPanel"] = ("CASH", 200), ["grenadePanel"] = ("GRENADE", 1) };
        var seen = new HashSet<string>();
        for (int spin = 0; spin < 60 && seen.Count < 4; spin++)
        {
            Run("wheel _SpinButton", "wait 6");
            // Exactly one prize panel must be shown, or Single throws.
            var (key, amount) = prizes[prizes.Keys.Single(Shown)];
            int before = Pref(key);
            Run("wheel _CollectButton");
            Assert.Equal(before + amount, Pref(key));
            seen.Add(key);
        }
        Assert.Equal(4, seen.Count);
    }

    [Fact]
    public void SpinWheel_CooldownEndsAfterTwelveHoursAndGiveRewardSpinsComeFirst()
    {
        // SPINTIME 11 hours ago leaves just under an hour of the twelve, shown as 00:59:5x; moving
        // it to 13 hours ago grants the free spin within a frame.
        PlayerPrefs.SetInt("FIRSTTIMESPIN", 1);
        PlayerPrefs.SetString("SPINTIME", DateTime.Now.AddHours(-11).ToString());
        Start("MainMenuManager _SpinWheelButton");
        Assert.Equal(0, Pref("FREESPIN"));
        Assert.StartsWith("00:59:5", TextOf("timeText"));
        PlayerPrefs.SetString("SPINTIME", DateTime.Now.AddHours(-13).ToString());
        Run("wait 0.1");
        Assert.Equal(1, Pref("FREESPIN"));

        // A spin given by GiveReward is used before the earned free spin, so FREESPIN stays 1
        // after the first free spin and drops to 0 only on the next.
        Run("wheel GiveReward", "wheel _FreeButton", "wait 6", "wheel _CollectButton");
        Assert.Equal(1, Pref("FREESPIN"));
        Run("wheel _FreeButton", "wait 6");
        Assert.Equal(0, Pref("FREESPIN"));
    }

    [Fact]
    public void VideoCallback_WithNoHandlerThrowsAndRemoveEventDropsOne()
    {
        Start();
        // The handler is added and then removed, so firing VideoClick finds none; the exception is
        // logged and CASH stays at 250.
        AndroidTool.AdCallBack give = () => PlayerPrefs.SetInt("CASH", 1);
        AndroidTool.single.CallAdEvent(AndroidToolEnum.VideoClick, give);
        AndroidTool.single.RemoveEvent(AndroidToolEnum.VideoClick, give);
        Assert.Contains("Exception: 此委托没有数据VideoClick", Run("wait 0.1"));
        Assert.Equal(250, Pref("CASH"));
    }

    [Fact]
    public void PaidStore_GrantsEachBundleAndLogsAnUnknownProduct()
    {
        // With a paying store the four bundles add to the first-play values (cash 250 + 24000,
        // gold 30 + 550), and MODE-3, AK47 and ADSUNLOCK are set to 1.
        StoreController.paid = true;
        Start("MainMenuManager _CashBundle", "MainMenuManager _GoldBundle", "MainMenuManager _EnergyBundle", "MainMenuManager _MegaBundle");
        Assert.Equal(new[] { 24250, 580, 250, 11, 1, 1, 1 }, new[] { "CASH", "GOLD", "ENERGY", "SHIELDCOUNT", "MODE-3", "AK47", "ADSUNLOCK" }.Select(Pref));
        Assert.Equal("24250", TextOf("cashText"));
        Run("loadingPanel SetActive true", "wait 0.5");
        // Ten shields bought in the game scene take the count from 11 to 21.
        IAPManager.Instance.PurchaseTenShields();
        Assert.Equal("21", TextOf("shieldText"));
        // An unknown product id is not granted and is logged as unrecognized.
        string output = Capture(() => IAPManager.Instance.ProcessPurchase(new PurchaseEventArgs(new Product("unknown"))));
        Assert.Contains("ProcessPurchase: FAIL. Unrecognized product: 'unknown'", output);
    }
}
