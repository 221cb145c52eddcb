using System;
using System.Collections.Generic;
using UnityEngine;
public class AndroidTool : MonoBehaviour
{
    #region 静态变量
    static string objName = "AndroidObj";
    static string gameVideo1 = "GameVideo1";
    static string gameVideo2 = "ChaPing";
    static string gameVideo3 = "BtnChaPing";
    static string gameVideo4 = "KeFu";
    static string gameVideo5 = "MoreGame";
    static string gameVideo6 = "U3DToAndroidExit";
    static string gameVideo7 = "TimerAD";
    static string gameVideo8 = "DeleteAllAD";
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
        foreach (int item in Enum.GetValues(typeof(AndroidToolEnum)))
        {
            actions.Add(item, null);
        }
        jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    public void IniVersion()
    {
        Debug.Log(string.Format("选择版本"));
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
        actions[(int)type] = callBack;
        Ad1Func(type);
    }

    /// <summary>
    /// 激励视频广告
    /// </summary>
    /// <param name="i"></param>
    void Ad1Func(AndroidToolEnum i = AndroidToolEnum.None)
    {
        int _adInt = (int)i;
        Debug.Log(string.Format("视频广告{0}", i));
        jo.Call(gameVideo1, _adInt.ToString());
    }

    /// <summary>
    /// 插屏广告
    /// </summary>
    public void Ad2Func()
    {
        Debug.Log(string.Format("插屏广告"));
        jo.Call(gameVideo2);
    }

    /// <summary>
    /// 按钮插屏广告
    /// </summary>
    public void Ad3Func()
    {
        Debug.Log(string.Format("按钮插屏广告"));
        jo.Call(gameVideo3);
    }

    /// <summary>
    /// 横幅广告
    /// </summary>
    public void AdBanner()
    {
        Debug.Log(string.Format("Banner广告"));
        jo.Call(showBanner);
    }

    /// <summary>
    /// 显示隐私政策
    /// </summary>
    public void ShowYs()
    {
        Debug.Log(string.Format("显示隐私协议"));
        jo.Call(showPrivacy);
    }

    public void KeFu()
    {
        Debug.Log("联系客服");
        jo.Call(gameVideo4);
    }

    public void MoreGame()
    {
        Debug.Log("更多精彩");
        jo.Call(gameVideo5);
    }
    /// <summary>
    /// 退出广告
    /// </summary>
    public void ExitCallBack()
    {
        Debug.Log("退出广告");
        jo.Call(gameVideo6);
    }
    /// <summary>
    /// 定时广告
    /// </summary>
    public void TimerAD()
    {
        Debug.Log("计时广告");
        
        jo.Call(gameVideo7);
    }
    /// <summary>
    /// 删除定时广告
    /// </summary>
    public void DeleteAllAD()
    {
        Debug.Log("删除广告");
        jo.Call(gameVideo8);
    }

    //视频广告回调
    void AdSuccessCallBack(string iStr = "0")
    {
        int a = int.Parse(iStr);
        if (actions[a] == null)
        {
            throw new Exception(string.Format("此委托没有数据{0}", (AndroidToolEnum)a));
        }
        ((AdCallBack)actions[a])();
    }

    /// <summary>
    /// 删除游戏广告
    /// </summary>
    /// <param name="type"></param>
    /// <param name="callBack"></param>
    public void RemoveEvent(AndroidToolEnum type, AdCallBack callBack)
    {
        actions[(int)type] = (AdCallBack)Delegate.Remove(actions[(int)type], callBack);
    }

    public void SetVersion(string _A)
    {
        PlayerPrefs.SetString("VersionNum", _A);
    }
    public string GetVersion()
    {
        return PlayerPrefs.GetString("VersionNum", string.Empty);
    }

    public void UpdateVersion(GameObject kefu, GameObject moregame)
    {
        Debug.Log("zzz更新版本配置");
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
