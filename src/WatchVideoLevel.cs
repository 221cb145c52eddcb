/*
 * Sets the LEVEL flag for levelNum to 1 and hides this button once a rewarded video succeeds.
 */
using UnityEngine;
using UnityEngine.UI;

public class WatchVideoLevel : MonoBehaviour
{
    public int levelNum;

    public void WatchVideoUnlockLevel()
    {
        AndroidTool.single.CallAdEvent(AndroidToolEnum.VideoClick,UnlockLevel);
    }
   void UnlockLevel()
    {
        PlayerPrefs.SetInt("LEVEL-" + levelNum, 1);
        gameObject.SetActive(false);
    }
}
