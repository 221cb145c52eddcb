/*
 * Unlocks mode buttons from saved "MODE-n" flags each time it is enabled. For an unlocked mode, a
 * press saves its index and switches to the level panel, whose LevelSelectionManager reads
 * SELECTEDMODEINDEX when enabled.
 */
using UnityEngine;

public class ModeSelectionManager : MonoBehaviour
{
    public GameObject modeSelectionPanel;
    public GameObject levelSelectionPanel;
    public GameObject[] modes;

    private void OnEnable()
    {
        InitModes();
    }

    private void InitModes()
    {
        // Key "MODE-i" maps to modes[i - 1], and mode 1 is always marked unlocked.
        for (int i = 2; i <= modes.Length; ++i)
        {
            if (PlayerPrefs.GetInt("MODE-" + i).Equals(1))
            {
                modes[i - 1].transform.Find("LockImage").gameObject.SetActive(false);
            }
        }
        PlayerPrefs.SetInt("MODE-1", 1);
    }

    private void ShowPanel(GameObject panelToShow)
    {
        modeSelectionPanel.SetActive(false);
        levelSelectionPanel.SetActive(false);
        panelToShow.SetActive(true);
    }

    public void _ModeButton(int index)
    {
        GameObject.Find("Ads_Manager").GetComponent<AndroidTool>().Ad2Func();
        MusicController.Instance.PlayButtonSound();
        PlayerPrefs.SetInt("SELECTEDMODEINDEX", index);
        // The index is stored even for a locked mode, but the panel changes only when the mode is
        // unlocked.
        if (PlayerPrefs.GetInt("MODE-" + index).Equals(1))
        {
            ShowPanel(levelSelectionPanel);
        }
    }
}
