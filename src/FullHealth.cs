/*
 * Sets the player's hit points back to 100 and fills the health bar after a rewarded video
 * succeeds.
 */
using UnityEngine;

public class FullHealth : MonoBehaviour
{
    public FPSPlayer _FPSPlayer;

    public GameManager gameManager;
    public void WatchVideoFullHealth()
    {
        AndroidTool.single.CallAdEvent(AndroidToolEnum.VideoClick, _FullHealth);
    }

    void _FullHealth()
    {
        _FPSPlayer.hitPoints = 100f;
        gameManager.healthFillImage.fillAmount = 100f;
    }	
    
}
