/*
 * Resets the isAdVideo preference to 0 at start, and sets it to 10 when an ad click's callback
 * runs.
 */
using UnityEngine;
using UnityEngine.UI;
public class ButtonAD : MonoBehaviour {
    private static AndroidTool.AdCallBack bg;


    private void Start() {
        PlayerPrefs.SetInt("isAdVideo",0);
    }

    public void AdClick() {
        // The preference changes only when the callback is invoked, not when the click itself
        // happens.
        AndroidTool.single.CallAdEvent(AndroidToolEnum.None, delegate () {
            PlayerPrefs.SetInt("isAdVideo", 10);
        });
    }

}
