/*
 * Runs the main menu scene. On first launch it seeds default save data, and on every launch it
 * restores the music, sound and quality settings from PlayerPrefs. It switches between menu panels
 * so that one of them is active at a time. Currency labels are refreshed from PlayerPrefs every
 * frame, so values written by other scripts, such as the spin wheel, appear without any
 * notification. The shop opens as an overlay that pauses the weapon panel's shop and upgrade
 * components instead of replacing the current panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; later copies destroy their GameObject. Unlike
    /// MusicController, this object is not kept across scene loads.
    /// </summary>
    public static MainMenuManager Instance;

    public GameObject mainMenuPanel;
    public GameObject levelSelectionPanel;
    public GameObject modeSelectionPanel;
    public GameObject quitPanel;
    public GameObject profilePanel;
    public GameObject settingPanel;
    public GameObject dailyRewardPanel;
    public GameObject shopPanel;
    public GameObject spinWheelPanel;
    public GameObject weaponSelectionPanel;
    public GameObject musicOFFButton, soundOFFButton;
    public Text cashText, goldText, energyText;
    public Toggle low, medium, high;

    /// <summary>
    /// Found by name in Awake, so the scene needs a GameObject called "BackgroundMusic" with an
    /// AudioSource.
    /// </summary>
    private AudioSource backgroundMusic;
    [HideInInspector]
    public bool freeCash, freeGold, freeEnergy;

    private void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            Instance = this;
        }
        UpdateText();
        backgroundMusic = GameObject.Find("BackgroundMusic").GetComponent<AudioSource>();
    }

    private void Start()
    {
        // The flag is cleared before use, so a return with it set opens mode selection once, and
        // later loads open the main menu.
        if (PlayerPrefs.GetInt("NEXTBUTTONPRESSED").Equals(1))
        {
            PlayerPrefs.SetInt("NEXTBUTTONPRESSED", 0);
            ShowPanel(modeSelectionPanel);
            if (PlayerPrefs.GetInt("ADSUNLOCK") != 1)
            {
                Debug.Log("ADSUNLOCK != 1");
            }
        }

        // PlayerPrefs.GetInt returns 0 for a missing key, so this block runs when no FIRSTTIME
        // entry exists. It turns music and sound on, sets quality 0, equips the M1911, gives one
        // shield and sets damage, bullets and range to level 1 for each weapon. Burst starts at 0
        // for the first seven weapons listed and at 1 for the rest.
        if (PlayerPrefs.GetInt("FIRSTTIME").Equals(0))
        {
            PlayerPrefs.SetInt("FIRSTTIME", 1);
            PlayerPrefs.SetInt("MUSIC", 1);
            PlayerPrefs.SetInt("SOUND", 1);
            PlayerPrefs.SetInt("QUALITY", 0);
            PlayerPrefs.SetInt("M1911Equipped", 1);
            PlayerPrefs.SetString("SELECTEDWEAPONFORUPGRADE", "M1911");
            PlayerPrefs.SetInt("SELECTEDWEAPON", 1);
            PlayerPrefs.SetInt("1Equipped", 1);
            PlayerPrefs.SetInt("SHIELDCOUNT", 1);
            PlayerPrefs.SetInt("M1911DAMAGELEVEL", 1);
            PlayerPrefs.SetInt("M1911BURSTLEVEL", 0);
            PlayerPrefs.SetInt("M1911BULLETSLEVEL", 1);
            PlayerPrefs.SetInt("M1911RANGELEVEL", 1);
            PlayerPrefs.SetInt("ShotgunDAMAGELEVEL", 1);
            PlayerPrefs.SetInt("ShotgunBURSTLEVEL", 0);
            PlayerPrefs.SetInt("ShotgunBULLETSLEVEL", 1);
            PlayerPrefs.SetInt("ShotgunRANGELEVEL", 1);
            PlayerPrefs.SetInt("MP5DAMAGELEVEL", 1);
            PlayerPrefs.SetInt("MP5BURSTLEVEL", 0);
            PlayerPrefs.SetInt("MP5BULLETSLEVEL", 1);
            PlayerPrefs.SetInt("MP5RANGELEVEL", 1);
            PlayerPrefs.SetInt("AK47DAMAGELEVEL", 1);
            PlayerPrefs.SetInt("AK47BURSTLEVEL", 0);
            PlayerPrefs.SetInt("AK47BULLETSLEVEL", 1);
            PlayerPrefs.SetInt("AK47RANGELEVEL", 1);
            PlayerPrefs.SetInt("M4DAMAGELEVEL", 1);
            PlayerPrefs.SetInt("M4BURSTLEVEL", 0);
            PlayerPrefs.SetInt("M4BULLETSLEVEL", 1);
            PlayerPrefs.SetInt("M4RANGELEVEL", 1);
            PlayerPrefs.SetInt("C46DAMAGELEVEL", 1);
            PlayerPrefs.SetInt("C46BURSTLEVEL", 0);
            PlayerPrefs.SetInt("C46BULLETSLEVEL", 1);
            PlayerPrefs.SetInt("C46RANGELEVEL", 1);
            PlayerPrefs.SetInt("MK16DAMAGELEVEL", 1);
            PlayerPrefs.SetInt("MK16BURSTLEVEL", 0);
            PlayerPrefs.SetInt("MK16BULLETSLEVEL", 1);
            PlayerPrefs.SetInt("MK16RANGELEVEL", 1);
            PlayerPrefs.SetInt("AS50DAMAGELEVEL", 1);
            PlayerPrefs.SetInt("AS50BURSTLEVEL", 1);
            PlayerPrefs.SetInt("AS50BULLETSLEVEL", 1);
            PlayerPrefs.SetInt("AS50RANGELEVEL", 1);
            PlayerPrefs.SetInt("S32ADAMAGELEVEL", 1);
            PlayerPrefs.SetInt("S32ABURSTLEVEL", 1);
            PlayerPrefs.SetInt("S32ABULLETSLEVEL", 1);
            PlayerPrefs.SetInt("S32ARANGELEVEL", 1);
            PlayerPrefs.SetInt("KSR29DAMAGELEVEL", 1);
            PlayerPrefs.SetInt("KSR29BURSTLEVEL", 1);
            PlayerPrefs.SetInt("KSR29BULLETSLEVEL", 1);
            PlayerPrefs.SetInt("KSR29RANGELEVEL", 1);
            PlayerPrefs.SetInt("DragonOvDAMAGELEVEL", 1);
            PlayerPrefs.SetInt("DragonOvBURSTLEVEL", 1);
            PlayerPrefs.SetInt("DragonOvBULLETSLEVEL", 1);
            PlayerPrefs.SetInt("DragonOvRANGELEVEL", 1);
            PlayerPrefs.SetInt("MSRDAMAGELEVEL", 1);
            PlayerPrefs.SetInt("MSRBURSTLEVEL", 1);
            PlayerPrefs.SetInt("MSRBULLETSLEVEL", 1);
            PlayerPrefs.SetInt("MSRRANGELEVEL", 1);
        }

        // A visible OFF button means music is off; the saved MUSIC value sets both that button and
        // the mute state so they agree.
        if (PlayerPrefs.GetInt("MUSIC").Equals(1))
        {
            musicOFFButton.SetActive(false);
            backgroundMusic.mute = false;
        }
        else
        {
            musicOFFButton.SetActive(true);
            backgroundMusic.mute = true;
        }

        // Only the indicator is set here; MusicController reads SOUND itself each time it plays a
        // clip.
        if (PlayerPrefs.GetInt("SOUND").Equals(1))
        {
            soundOFFButton.SetActive(false);
        }
        else
        {
            soundOFFButton.SetActive(true);
        }

        // The saved index 0, 1 or 2 is applied to QualitySettings and mirrored on the low, medium
        // and high toggles; other values leave the toggles unchanged.
        QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("QUALITY"));
        switch (PlayerPrefs.GetInt("QUALITY"))
        {
            case 0:
                low.isOn = true;
                medium.isOn = false;
                high.isOn = false;
                break;
            case 1:
                low.isOn = false;
                medium.isOn = true;
                high.isOn = false;
                break;
            case 2:
                low.isOn = false;
                medium.isOn = false;
                high.isOn = true;
                break;
        }
    }

    /// <summary>
    /// Rewrites the three labels every frame, keeping them in step with PlayerPrefs however the
    /// values change.
    /// </summary>
    private void Update()
    {
        UpdateText();
    }

    /// <summary>
    /// Hides nine menu panels before showing the target; the weapon selection panel is not among
    /// them and is left as it is.
    /// </summary>
    private void ShowPanel(GameObject panelToShow)
    {
        mainMenuPanel.SetActive(false);
        settingPanel.SetActive(false);
        quitPanel.SetActive(false);
        shopPanel.SetActive(false);
        dailyRewardPanel.SetActive(false);
        spinWheelPanel.SetActive(false);
        levelSelectionPanel.SetActive(false);
        modeSelectionPanel.SetActive(false);
        profilePanel.SetActive(false);
        panelToShow.SetActive(true);
    }

    public void UpdateText()
    {
        cashText.text = PlayerPrefs.GetInt("CASH").ToString();
        goldText.text = PlayerPrefs.GetInt("GOLD").ToString();
        energyText.text = PlayerPrefs.GetInt("ENERGY").ToString();
    }

    /// <summary>
    /// Adds 250 cash, 30 gold, 50 energy, 4 grenades and 6 health kits to the saved totals.
    /// </summary>
    public void _CollectFirstTimeRewardButton()
    {
        MusicController.Instance.PlayBonusSound();
        PlayerPrefs.SetInt("CASH", PlayerPrefs.GetInt("CASH") + 250);
        PlayerPrefs.SetInt("GOLD", PlayerPrefs.GetInt("GOLD") + 30);
        PlayerPrefs.SetInt("ENERGY", PlayerPrefs.GetInt("ENERGY") + 50);
        PlayerPrefs.SetInt("GRENADE", PlayerPrefs.GetInt("GRENADE") + 4);
        PlayerPrefs.SetInt("HEALTHKIT", PlayerPrefs.GetInt("HEALTHKIT") + 6);
        UpdateText();
    }

    public void _SetPlayerName(string name)
    {
        PlayerPrefs.SetString("PLAYERNAME", name);
    }

    public void _PlayButton()
    {
        MusicController.Instance.PlayButtonSound();
        ShowPanel(modeSelectionPanel);
    }

    public void _SettingButton()
    {
        // Looks up the Ads_Manager object by name on each press and calls Ad2Func on its
        // AndroidTool before opening the panel; the daily bonus and spin wheel buttons make the
        // same call.
        GameObject.Find("Ads_Manager").GetComponent<AndroidTool>().Ad2Func();
        MusicController.Instance.PlayButtonSound();
        ShowPanel(settingPanel);
    }

    /// <summary>
    /// The level is applied at once and saved, so Start reapplies it on the next launch.
    /// </summary>
    public void _SetQualitySetting(int index)
    {
        MusicController.Instance.PlayButtonSound();
        QualitySettings.SetQualityLevel(index);
        PlayerPrefs.SetInt("QUALITY", index);
    }

    public void _ProfileButton()
    {
        MusicController.Instance.PlayButtonSound();
        ShowPanel(profilePanel);
    }

    /// <summary>
    /// The parameter shadows the field of the same name, so the state toggled is that of the object
    /// the button passes in. An inactive OFF button means music is on, so a press saves 0, shows
    /// the button and mutes.
    /// </summary>
    public void _MusicButton(GameObject musicOFFButton)
    {
        MusicController.Instance.PlayButtonSound();
        if (!musicOFFButton.activeSelf)
        {
            PlayerPrefs.SetInt("MUSIC", 0);
            musicOFFButton.SetActive(true);
            backgroundMusic.mute = true;
        }
        else
        {
            PlayerPrefs.SetInt("MUSIC", 1);
            musicOFFButton.SetActive(false);
            backgroundMusic.mute = false;
        }
    }

    /// <summary>
    /// SOUND is toggled before the click plays, and MusicController sets its volume from SOUND on
    /// each play. Switching sound off is therefore silent, and switching it on is heard.
    /// </summary>
    public void _SoundButton(GameObject soundOFFButton)
    {
        if (!soundOFFButton.activeSelf)
        {
            PlayerPrefs.SetInt("SOUND", 0);
            soundOFFButton.SetActive(true);
        }
        else
        {
            PlayerPrefs.SetInt("SOUND", 1);
            soundOFFButton.SetActive(false);
        }
        MusicController.Instance.PlayButtonSound();
    }

    public void _QuitButton()
    {
        MusicController.Instance.PlayButtonSound();
        ShowPanel(quitPanel);
    }

    public void _YesButton()
    {
        Application.Quit();
    }

    /// <summary>
    /// Shows the shop over the current panel instead of through ShowPanel. If weapon selection is
    /// visible, its shop and upgrade components stay disabled until _BackFromShopButton turns them
    /// back on.
    /// </summary>
    public void _ShopButton()
    {
        MusicController.Instance.PlayButtonSound();
        if (weaponSelectionPanel.activeInHierarchy)
        {
            weaponSelectionPanel.GetComponent<WeaponShopManager>().enabled = false;
            weaponSelectionPanel.GetComponent<WeaponUpgradeManager>().enabled = false;
        }
        shopPanel.SetActive(true);
    }

    public void _DailyBonusButton()
    {
        GameObject.Find("Ads_Manager").GetComponent<AndroidTool>().Ad2Func();
        MusicController.Instance.PlayButtonSound();
        ShowPanel(dailyRewardPanel);
    }

    public void _SpinWheelButton()
    {
        GameObject.Find("Ads_Manager").GetComponent<AndroidTool>().Ad2Func();
        MusicController.Instance.PlayButtonSound();
        ShowPanel(spinWheelPanel);
    }

    public void _BackToMainMenu()
    {
        MusicController.Instance.PlayButtonSound();
        ShowPanel(mainMenuPanel);
    }

    /// <summary>
    /// Reverses _ShopButton: it re-enables the weapon panel's components if that panel is visible
    /// and hides only the shop, leaving the panel beneath in place.
    /// </summary>
    public void _BackFromShopButton()
    {
        MusicController.Instance.PlayButtonSound();
        if (weaponSelectionPanel.activeInHierarchy)
        {
            weaponSelectionPanel.GetComponent<WeaponShopManager>().enabled = true;
            weaponSelectionPanel.GetComponent<WeaponUpgradeManager>().enabled = true;
        }
        shopPanel.SetActive(false);
    }

    public void _BackFromMegaBundleButton()
    {
        MusicController.Instance.PlayButtonSound();
        ShowPanel(mainMenuPanel);
    }

    public void _FreeCashButton()
    {
        MusicController.Instance.PlayButtonSound();
        freeCash = true;
    }

    public void _FreeGoldButton()
    {
        MusicController.Instance.PlayButtonSound();
        freeGold = true;
    }

    public void _FreeEnergyButton()
    {
        MusicController.Instance.PlayButtonSound();
        freeEnergy = true;
    }

    /// <summary>
    /// Purchases are handed to the IAPManager singleton; this class adds no currency itself.
    /// </summary>
    public void _CashBundle()
    {
        IAPManager.Instance.PurchaseCashBundle();
    }

    public void _GoldBundle()
    {
        IAPManager.Instance.PurchaseGoldBundle();
    }

    public void _EnergyBundle()
    {
        IAPManager.Instance.PurchaseEnergyBundle();
    }

    public void _MegaBundle()
    {
        IAPManager.Instance.PurchaseMegaBundle();
    }
}
