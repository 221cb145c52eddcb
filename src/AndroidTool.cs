/*
 * Links Unity to the current Android activity: each public method logs a message and calls a Java
 * method on the activity by a fixed name. For rewarded videos, the caller's callback is stored in
 * actions under a type code, and the code is sent to Java as a decimal string. AdSuccessCallBack
 * later parses that string back and runs the stored callback. The single property creates the
 * instance lazily on a persistent GameObject, and Awake prepares the callback table and the
 * activity handle before any call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class AndroidTool : MonoBehaviour
{
    #region 静态变量
    /// <summary>
    /// Name given to the GameObject that the single property creates.
    /// </summary>
    static string objName = "AndroidObj";
    /// <summary>
    /// Names of Java methods that jo.Call invokes on the activity; each must match a method that
    /// exists on the Java side.
    /// </summary>
    static string rewardedVideo = "GameVideo1";
    static string interstitial = "ChaPing";
    static string buttonInterstitial = "BtnChaPing";
    static string customerService = "KeFu";
    static string moreGames = "MoreGame";
    static string exitAd = "U3DToAndroidExit";
    static string timerAd = "TimerAD";
    static string deleteAllAd = "DeleteAllAD";
    static string showBanner = "ShowBanner";
    static string Version = "Version";
    static string showPrivacy = "showPrivacy";
    private static AndroidTool _single;
    #endregion
    #region 变量
    string evaluating = "EVALUATING";
    private AndroidJavaClass jc;
    private AndroidJavaObject jo;
    private Dictionary<int, Delegate> actions;
    public delegate void AdCallBack();
    #endregion

    public static AndroidTool single
    {
        get
        {
            // AddComponent runs Awake immediately, so jo and actions are ready before the first
            // caller uses the returned instance.
            if (_single == null)
            {
                GameObject gameObject = new GameObject(objName);
                _single = gameObject.AddComponent<AndroidTool>();
                DontDestroyOnLoad(gameObject);
            }
            return _single;
        }
    }


    private void Awake()
    {
        actions = new Dictionary<int, Delegate>();
        // One null slot per enum value lets later lookups by any defined type succeed; two enum
        // members with the same value would make Add throw.
        foreach (int item in Enum.GetValues(typeof(AndroidToolEnum)))
        {
            actions.Add(item, null);
        }
        jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    public void IniVersion()
    {
        Debug.Log("选择版本");
        jo.Call(Version);
    }
    /// <summary>
    /// 视频播放完回调函数
    /// 激励视频点击
    /// </summary>
    /// <param name="type"></param>
    /// <param name="callBack"></param>
    public void CallAdEvent(AndroidToolEnum type, AdCallBack callBack)
    {
        // Assigns rather than combines, so only the latest callback for a type is kept.
        actions[(int)type] = callBack;
        PlayRewardedVideo(type);
    }

    /// <summary>
    /// 激励视频广告
    /// </summary>
    /// <param name="type"></param>
    void PlayRewardedVideo(AndroidToolEnum type = AndroidToolEnum.None)
    {
        Debug.Log(string.Format("视频广告{0}", type));
        jo.Call(rewardedVideo, ((int)type).ToString());
    }

    /// <summary>
    /// 插屏广告
    /// </summary>
    public void Ad2Func()
    {
        Debug.Log("插屏广告");
        jo.Call(interstitial);
    }

    /// <summary>
    /// 按钮插屏广告
    /// </summary>
    public void Ad3Func()
    {
        Debug.Log("按钮插屏广告");
        jo.Call(buttonInterstitial);
    }

    /// <summary>
    /// 横幅广告
    /// </summary>
    public void AdBanner()
    {
        Debug.Log("Banner广告");
        jo.Call(showBanner);
    }

    /// <summary>
    /// 显示隐私政策
    /// </summary>
    public void ShowYs()
    {
        Debug.Log("显示隐私协议");
        jo.Call(showPrivacy);
    }

    public void KeFu()
    {
        Debug.Log("联系客服");
        jo.Call(customerService);
    }

    public void MoreGame()
    {
        Debug.Log("更多精彩");
        jo.Call(moreGames);
    }
    /// <summary>
    /// 退出广告
    /// </summary>
    public void ExitCallBack()
    {
        Debug.Log("退出广告");
        jo.Call(exitAd);
    }
    /// <summary>
    /// 定时广告
    /// </summary>
    public void TimerAD()
    {
        Debug.Log("计时广告");
        
        jo.Call(timerAd);
    }
    /// <summary>
    /// 删除定时广告
    /// </summary>
    public void DeleteAllAD()
    {
        Debug.Log("删除广告");
        jo.Call(deleteAllAd);
    }

    //视频广告回调
    void AdSuccessCallBack(string iStr = "0")
    {
        // iStr is the type code that PlayRewardedVideo sent. A non-numeric string throws
        // FormatException, and a code with no slot throws KeyNotFoundException.
        int type = int.Parse(iStr);
        if (actions[type] == null)
        {
            throw new Exception(string.Format("此委托没有数据{0}", (AndroidToolEnum)type));
        }
        ((AdCallBack)actions[type])();
    }

    /// <summary>
    /// 删除游戏广告
    /// </summary>
    /// <param name="type"></param>
    /// <param name="callBack"></param>
    public void RemoveEvent(AndroidToolEnum type, AdCallBack callBack)
    {
        // Removing the stored callback leaves the slot null, and a later success for that type
        // then throws in AdSuccessCallBack.
        actions[(int)type] = Delegate.Remove(actions[(int)type], callBack);
    }

    public void SetVersion(string version)
    {
        PlayerPrefs.SetString("VersionNum", version);
    }
    public string GetVersion()
    {
        return PlayerPrefs.GetString("VersionNum", string.Empty);
    }

    public void UpdateVersion(GameObject kefu, GameObject moregame)
    {
        Debug.Log("zzz更新版本配置");
        // VersionNum is empty by default, which falls to default. No case deactivates either
        // object, so for Other or unknown values they keep their earlier state.
        switch (GetVersion())
        {
            case "Vivo":
                kefu.SetActive(true);
                break;
            case "Oppo":
                moregame.SetActive(true);
                kefu.SetActive(true);
                break;
            case "Other":

                break;
            default:
                break;
        }
    }
}
