using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Game scene hub: the health bar and the shield count display.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    public Image healthFillImage;
    public Text shieldText;

    private void Awake()
    {
        Instance = this;
        UpdateText();
    }

    public void UpdateText()
    {
        shieldText.text = PlayerPrefs.GetInt("SHIELDCOUNT").ToString();
    }
}
