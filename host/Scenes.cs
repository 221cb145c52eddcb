// The three scenes the scripts expect, built in code as the engine would load them. Objects are named
// after the fields they are wired to; missing art and sound are blank placeholders with a name.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Scenes
{
    /// <summary>
    /// Host.Start calls this before its first LoadScene; Engine.Flush runs a builder while loading
    /// is set, so the scripts' Awake and OnEnable wait until every object and field of the scene
    /// has been set up.
    /// </summary>
    public static void Register()
    {
        // The Preloader scene is a single root object that carries the Preloader script.
        Engine.scenes["Preloader"] = () => Make<Preloader>("Preloader");
        Engine.scenes["MainMenu"] = MainMenu;
        Engine.scenes["Game"] = Game;
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        // The constructor adds the object to the engine's object list at once, so it belongs to
        // the scene even before it gets a parent.
        var gameObject = new GameObject(name);
        if (parent != null) gameObject.transform.parent = parent.transform;
        // During a scene build this only records the flag; the Refresh pass after the build wakes
        // only objects that are active in the hierarchy, so an object made inactive here stays
        // asleep until something activates it.
        gameObject.SetActive(active);
        return gameObject;
    }

    /// <summary>
    /// AddComponent first adds any component type named by a RequireComponent attribute on T that
    /// the object lacks.
    /// </summary>
    static T Make<T>(string name, GameObject parent = null, bool active = true) where T : Component =>
        Make(name, parent, active).AddComponent<T>();

    // A mode or level button with its lock.
    static GameObject Locked(string name, GameObject parent)
    {
        var button = Make(name, parent);
        // Every mode and level button gets a child object named LockImage; both start active.
        Make("LockImage", button);
        return button;
    }

    static void MainMenu()
    {
        // AndroidTool sits on the same object as Ads_Manager, so either one finds the other with
        // GetComponent, and a message sent to that object reaches both.
        Make<Ads_Manager>("Ads_Manager").gameObject.AddComponent<AndroidTool>();
        Make<IAPManager>("IAPManager");
        var music = Make<MusicController>("MusicController");
        // The AudioSource goes on the MusicController's own object; the clips are empty
        // placeholders whose names PlayOneShot prints.
        music.gameObject.AddComponent<AudioSource>();
        music.buttonAudioClip = new AudioClip { name = "buttonClip" };
        music.bonusAudioClip = new AudioClip { name = "bonusClip" };
        music.powerUpAudioClip = new AudioClip { name = "powerUpClip" };
        music.headShotClip = new AudioClip { name = "headShotClip" };
        // Background music is a separate object with its own AudioSource, so show lists its mute
        // state apart from the controller's.
        Make<AudioSource>("BackgroundMusic");
        // Each background has a Renderer whose texture offset show prints, with
        // MenuTextureRotation on the same object.
        Make<Renderer>("menuBackground1").gameObject.AddComponent<MenuTextureRotation>();
        Make<Renderer>("menuBackground2").gameObject.AddComponent<MenuTextureRotation>();

        var menu = Make<MainMenuManager>("MainMenuManager");
        menu.cashText = Make<Text>("cashText", menu.gameObject);
        menu.goldText = Make<Text>("goldText", menu.gameObject);
        menu.energyText = Make<Text>("energyText", menu.gameObject);
        menu.mainMenuPanel = Make("mainMenuPanel");

        // The settings panel and its child toggles and buttons start inactive, so their scripts do
        // not wake until the panel is shown.
        menu.settingPanel = Make("settingPanel", null, false);
        menu.low = Make<Toggle>("low", menu.settingPanel);
        menu.medium = Make<Toggle>("medium", menu.settingPanel);
        menu.high = Make<Toggle>("high", menu.settingPanel);
        menu.musicOFFButton = Make("musicOFFButton", menu.settingPanel);
        menu.soundOFFButton = Make("soundOFFButton", menu.settingPanel);
        // These two buttons are wired to no field; they only exist, inactive, under the settings
        // panel.
        Make("kefuButton", menu.settingPanel, false);
        Make("moreGameButton", menu.settingPanel, false);

        menu.quitPanel = Make("quitPanel", null, false);
        var profile = Make<PlayerProfile>("profilePanel", null, false);
        menu.profilePanel = profile.gameObject;
        profile.name = Make<InputField>("name", menu.profilePanel);
        profile.kills = Make<Text>("kills", menu.profilePanel);
        profile.playerDeath = Make<Text>("playerDeath", menu.profilePanel);
        profile.headShots = Make<Text>("headShots", menu.profilePanel);
        profile.gunsBought = Make<Text>("gunsBought", menu.profilePanel);
        profile.itemsBought = Make<Text>("itemsBought", menu.profilePanel);
        menu.dailyRewardPanel = Make("dailyRewardPanel", null, false);
        menu.shopPanel = Make("shopPanel", null, false);
        Make<ButtonAD>("adButton", menu.shopPanel);

        menu.spinWheelPanel = Make("spinWheelPanel", null, false);
        var wheel = Make<SpinWheelManager>("wheel", menu.spinWheelPanel);
        // Eight prize slots, numbered 1 to 8; the linear curve makes Evaluate(t) equal to t
        // clamped to 0..1, for example 0.25 gives 0.25 and 1.3 gives 1.
        wheel.prize = new List<int> { 1, 2, 3, 4, 5, 6, 7, 8 };
        wheel.animationCurve = AnimationCurve.Linear(0, 0, 1, 1);
        wheel.timeText = Make<Text>("timeText", menu.spinWheelPanel);
        // The reward panel and its four child panels start hidden.
        wheel.rewardPanel = Make("rewardPanel", menu.spinWheelPanel, false);
        wheel.grenadePanel = Make("grenadePanel", wheel.rewardPanel, false);
        wheel.cashPanel = Make("cashPanel", wheel.rewardPanel, false);
        wheel.goldPanel = Make("goldPanel", wheel.rewardPanel, false);
        wheel.energyPanel = Make("energyPanel", wheel.rewardPanel, false);

        var modes = Make<ModeSelectionManager>("modeSelectionPanel", null, false);
        var levels = Make<LevelSelectionManager>("levelSelectionPanel", null, false);
        // Chained assignment points all three fields at the same object, so the menu and both
        // selection managers show and hide the same two panels.
        menu.modeSelectionPanel = modes.modeSelectionPanel = levels.modeSelectionPanel = modes.gameObject;
        menu.levelSelectionPanel = modes.levelSelectionPanel = levels.levelSelectionPanel = levels.gameObject;
        // This builds three mode buttons, mode1 to mode3, under the mode panel, each with its
        // lock.
        modes.modes = Enumerable.Range(1, 3).Select(i => Locked("mode" + i, modes.gameObject)).ToArray();
        levels.level1_10Panel = Make("level1_10Panel", levels.gameObject);
        levels.level11_20Panel = Make("level11_20Panel", levels.gameObject, false);
        levels.level21_30Panel = Make("level21_30Panel", levels.gameObject, false);
        var pages = new[] { levels.level1_10Panel, levels.level11_20Panel, levels.level21_30Panel };
        levels.levels = Enumerable.Range(1, 30).Select(i =>
        {
            // Integer division puts ten levels on each page: level 1 and level 10 give (i − 1) /
            // 10 = 0, the first page; level 11 gives 1; level 30 gives 2.
            var level = Locked("level" + i, pages[(i - 1) / 10]);
            // Every level except the first gets a WatchVideoLevel child that holds its level
            // number; for example, watchVideoLevel7 has levelNum 7.
            if (i > 1) Make<WatchVideoLevel>("watchVideoLevel" + i, level).levelNum = i;
            return level;
        }).ToArray();
        levels.nextButton = Make("nextButton", levels.gameObject, false);
        levels.textTyper = Make<TextTyper>("missionInfoText", levels.gameObject, false);
        levels.textTyper.message = "";
        // A pause of 0.05 s between letters is three frames at the 1/60 s step.
        levels.textTyper.letterPause = 0.05f;
        levels.missionInfoText = levels.textTyper.gameObject;

        var weapons = Make<WeaponShopManager>("weaponSelectionPanel", null, false);
        weapons.gameObject.AddComponent<WeaponUpgradeManager>();
        // The menu and the level manager share one weapon panel object.
        menu.weaponSelectionPanel = levels.weaponSelectionPanel = weapons.gameObject;
        Make<LoadingManager>("loadingPanel", null, false);
    }

    // The player starts the scene hurt, so that the full-health video shows what it restores.
    static void Game()
    {
        var game = Make<GameManager>("GameManager");
        // GameManager's Awake writes the SHIELDCOUNT setting into shieldText; Awake runs only
        // after this builder returns, so the field is wired by then.
        game.healthFillImage = Make<Image>("healthFill", game.gameObject);
        // The bar starts half full, to match the player's 50 of a default 100 hit points.
        game.healthFillImage.fillAmount = 0.5f;
        game.shieldText = Make<Text>("shieldText", game.gameObject);
        var player = Make<FPSPlayer>("FPSPlayer");
        player.hitPoints = 50f;
        var button = Make<FullHealth>("fullHealthButton");
        // The button gets the player and the GameManager directly, not through a search by name.
        button._FPSPlayer = player;
        button.gameManager = game;
    }
}
