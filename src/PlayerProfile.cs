/*
 * Fills the profile screen from saved PlayerPrefs each time it is enabled, and saves the player
 * name back under the same key.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerProfile : MonoBehaviour {
    public InputField name;
    public Text kills;
    public Text playerDeath;
    public Text headShots;
    public Text gunsBought;
    public Text itemsBought;

    private void OnEnable()
    {
        // Missing keys show as an empty name or 0.
        name.text = PlayerPrefs.GetString("PLAYERNAME");
        kills.text = PlayerPrefs.GetInt("KILLS").ToString();
        playerDeath.text = PlayerPrefs.GetInt("PLAYERDEATH").ToString();
        headShots.text = PlayerPrefs.GetInt("TOTALHEADSHOTS").ToString();
        gunsBought.text = PlayerPrefs.GetInt("GUNSBOUGHT").ToString();
        itemsBought.text = PlayerPrefs.GetInt("ITEMSBOUGHT").ToString();
    }
    /// <summary>
    /// Writes immediately under the key OnEnable reads, so the next enable shows the new name.
    /// </summary>
    public void _SetPlayerName(string name)
    {
        PlayerPrefs.SetString("PLAYERNAME", name);
    }
}
