/*
 * Drives the level-picking screen: each time it is enabled, it unlocks level buttons from saved
 * "LEVEL-n" flags and shows the ten-level group for the mode saved under SELECTEDMODEINDEX.
 * Pressing a level saves its index. Only for an unlocked level does it show the mission text and
 * the next button, which leads to weapon selection. Screens pass state to each other through
 * PlayerPrefs, not through references.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectionManager : MonoBehaviour
{
    public GameObject modeSelectionPanel;
    public GameObject levelSelectionPanel;
    public GameObject weaponSelectionPanel;
    public GameObject level1_10Panel, level11_20Panel, level21_30Panel;
    public GameObject[] levels;
    public GameObject nextButton;
    public GameObject missionInfoText;
    public TextTyper textTyper;

    /// <summary>
    /// Runs on every activation, so the next button stays hidden until a level is picked again, and
    /// lock images pick up flags saved since the last visit.
    /// </summary>
    private void OnEnable()
    {
        nextButton.SetActive(false);
        InitLevels();
    }

    private void InitLevels()
    {
        // Key "LEVEL-i" maps to levels[i - 1]; for 30 buttons, i runs 2..30, so the first button's
        // lock image is never touched here. Locks are only hidden, never shown again.
        for (int i = 2; i <= levels.Length; ++i)
        {
            if (PlayerPrefs.GetInt("LEVEL-" + i).Equals(1))
            {
                levels[i - 1].transform.Find("LockImage").gameObject.SetActive(false);
            }
        }
        // Level 1 is always marked unlocked, so its button passes the check in _LevelButton.
        PlayerPrefs.SetInt("LEVEL-1", 1);

        // Mode 1 shows levels 1-10, mode 2 shows 11-20 and mode 3 shows 21-30; any other value
        // leaves the three panels as they were.
        switch (PlayerPrefs.GetInt("SELECTEDMODEINDEX"))
        {
            case 1:
                level1_10Panel.SetActive(true);
                level11_20Panel.SetActive(false);
                level21_30Panel.SetActive(false);
                break;
            case 2:
                level1_10Panel.SetActive(false);
                level11_20Panel.SetActive(true);
                level21_30Panel.SetActive(false);
                break;
            case 3:
                level1_10Panel.SetActive(false);
                level11_20Panel.SetActive(false);
                level21_30Panel.SetActive(true);
                break;
        }
    }

    private void ShowPanel(GameObject panelToShow)
    {
        modeSelectionPanel.SetActive(false);
        levelSelectionPanel.SetActive(false);
        weaponSelectionPanel.SetActive(false);
        panelToShow.SetActive(true);
    }

    public void _LevelButton(int index)
    {
        MusicController.Instance.PlayButtonSound();
        // Saved even for a locked level, so the stored index can name a locked level while the
        // next button stays hidden.
        PlayerPrefs.SetInt("SELECTEDLEVELINDEX", index);
        if (PlayerPrefs.GetInt("LEVEL-" + index).Equals(1))
        {
            // Turning the component off and back on around the message change makes Unity run its
            // OnDisable and OnEnable again with the new message already set.
            textTyper.enabled = false;
            missionInfoText.SetActive(true);

            // Levels in the same position of each group share a message, e.g. 3, 13 and 23; an
            // index outside 1-30 leaves the previous message in place.
            switch (index)
            {
                case 1:
                case 11:
                case 21:
                    textTyper.message = "3个敌人正向你靠近，小心。  ";
                    break;
                case 2:
                case 12:
                case 22:
                    textTyper.message = "6个敌人正向你靠近，小心。  .";
                    break;
                case 3:
                case 13:
                case 23:
                    textTyper.message = "10个敌人正向你靠近，小心。  ";
                    break;
                case 4:
                case 14:
                case 24:
                    textTyper.message = "12个敌人正向你靠近，小心。  ";
                    break;
                case 5:
                case 15:
                case 25:
                    textTyper.message = "14个敌人正向你靠近，小心。  ";
                    break;
                case 6:
                case 16:
                case 26:
                    textTyper.message = "16个敌人正向你靠近，小心。  ";
                    break;
                case 7:
                case 17:
                case 27:
                    textTyper.message = "18个敌人正向你靠近，小心。  ";
                    break;
                case 8:
                case 18:
                case 28:
                    textTyper.message = "20个敌人正向你靠近，小心。  ";
                    break;
                case 9:
                case 19:
                case 29:
                    textTyper.message = "23个敌人正向你靠近，小心。  ";
                    break;
                case 10:
                case 20:
                case 30:
                    textTyper.message = "25个敌人正向你靠近，小心。  ";
                    break;
            }
            textTyper.enabled = true;
            nextButton.SetActive(true);
        }
        else
        {
            nextButton.SetActive(false);
        }
    }

    public void _NextButton()
    {
        ShowPanel(weaponSelectionPanel);
    }

    public void _BackToModeSelectionButton()
    {
        ShowPanel(modeSelectionPanel);
    }
}
