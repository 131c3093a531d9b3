/*
 * Connects the game to an Android ad and channel layer through the current Unity player activity,
 * forwarding each request as a named Java method call. A Hide flag, set in Awake when not on
 * Android or when m_SDKType is not AD, makes the activity-based calls do nothing and the bool
 * queries return false. Start reads the channel and registers placements with IDs chosen per
 * channel. AdShowRequest_Unity maps an ADSort to ShowAd. OnADClick stores a callback that
 * UnityCallBack runs either at once or when onAdClick receives "101".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SDKManager : MonoBehaviour
{
    private static SDKManager instance;    //单例对象
    private AndroidJavaClass ac;           //获取unity类名
    private AndroidJavaObject ao;          //获取unity当前活动
    [SerializeField]
    public SDKType m_SDKType = SDKType.NORMAL;            //SDK类型
    [SerializeField]
    private bool UpdateToQuit;              //是否Update执行退出;
    [SerializeField]
    private float UpdateShowBannerTime;    //Updata执行Banner间隔时间
    [HideInInspector]
    private float m_time;
    [SerializeField]
    private bool IsUpdateShowBanner;       //是否Update执行Banner广告
    [HideInInspector]
    private bool Hide;
    [HideInInspector]
    public string Chanel;

    private bool cps;

    private Action curAction;

    //单例模式
    private SDKManager() { }
    /// <summary>
    /// Depends on Awake having stored the surviving scene object in instance.
    /// </summary>
    public static SDKManager Instance
    {
        get
        {
            if (!instance)
            {
                instance = new SDKManager();
            }
            return instance;
        }
    }
    /// <summary>
    /// The first SDKManager survives scene loads and renames itself; any later duplicate is
    /// destroyed.
    /// </summary>
    void Awake()
    {
        if (!instance)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            gameObject.name = "SDKManager";
        }
        else
        {
            Destroy(gameObject);
        }
        // Hide is decided before any bridge call. With it set, Start returns early and cps stays
        // false.
        if (Application.platform != RuntimePlatform.Android || m_SDKType != SDKType.AD)
        {
            Hide = true;
        }
        // The activity handle is fetched even when Hide is set. Every method that uses ao checks
        // Hide first, and Quit_Unity fetches its own handle.
        ac = new AndroidJavaClass("com.unity3d.player.UnityPlayer");  
        ao = ac.GetStatic<AndroidJavaObject>("currentActivity");
        if (ao == null)
        {
            Debug.Log("Current AndroidJavaObject is null");
        }
    }
    /// <summary>
    /// Unity reports the Android back button as Escape, so with UpdateToQuit set, back leads to
    /// Quit_UnityByType.
    /// </summary>
    void Update()
    {
        if (IsUpdateShowBanner)
        {
            UpdateShowBanner();
        }
        if (UpdateToQuit)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Quit_UnityByType();
            }
        }   
    }

    void Start()
    {
        if (Hide)
        {
            return;
        }
        Chanel = GetChanel();
        // A channel containing this marker skips all placement setup and leaves cps false. That
        // also changes ID 1001 handling in AdShowRequest_Unity and the branch taken in
        // Quit_UnityByType.
        if (!Chanel.Contains("oppo"))//没有配置的暂时用全部统一的方式
        {
            cps = true;

            // Each branch registers the same five placements: a banner, two interstitial slots
            // with param 1 and 2, a full-screen video with param 1001 and a reward with param 101.
            // Only the openId strings differ, and limit is 2 throughout.
            if (Chanel.Contains("2345"))
            {
                UInitBanner("mix_banner", "8008", 1, 2);
                UInitInterstitialAd("mix_1", "8011", 1, 2);
                UInitInterstitialAd("mix_2", "8012", 2, 2);
                UInitFullScreenVideo("mix_full","8010",1001, 2);
                UInitReward("mix_reward", "8009", 101, 2);
                return;
            }
            else if (Chanel.Contains("7723"))
            {
                UInitBanner("mix_banner", "8013", 1, 2);
                UInitInterstitialAd("mix_1", "8016", 1, 2);
                UInitInterstitialAd("mix_2", "8017", 2, 2);
                UInitFullScreenVideo("mix_full", "8015", 1001, 2);
                UInitReward("mix_reward", "8014", 101, 2);
                return;
            }
            else if (Chanel.Equals("爱奇艺"))
            {
                UInitBanner("mix_banner", "8021", 1, 2);
                UInitInterstitialAd("mix_1", "8024", 1, 2);
                UInitInterstitialAd("mix_2", "8025", 2, 2);
                UInitFullScreenVideo("mix_full", "8023", 1001, 2);
                UInitReward("mix_reward", "8022", 101, 2);

            }
            else
            {
                UInitBanner("mix_banner", "8003", 1, 2);
                UInitInterstitialAd("mix_1", "8006", 1, 2);
                UInitInterstitialAd("mix_2", "8007", 2, 2);
                UInitFullScreenVideo("mix_full", "8005", 1001, 2);
                UInitReward("mix_reward", "8004", 101, 2);

            }

        }
    }
    
    /**插屏广告是否执行*/
    public bool InterstitialAdHide(int param)
    {
        // Each query forwards param, plus adId where taken, to its matching activity method and
        // returns the Java answer. When hidden, it returns false without touching Java.
        if (Hide)
        {
            return false;
        }
        return ao.Call<bool>("isInterstitialAdHide", param);
    }

    /**插屏广告2是否执行*/
    public bool InterstitialAdHide2(string adId,int param)
    {
        if (Hide)
        {
            return false;
        }
        return ao.Call<bool>("isInterstitialAdHide2", adId,param);
    }

    /**原生插屏广告是否执行*/
    public bool isNativeInterstitialAdHide(int param)
    {
        if (Hide)
        {
            return false;
        }
        return ao.Call<bool>("isNativeInterstitialAdHide", param);
    }

    /**原生插屏广告2是否执行*/
    public bool isNativeInterstitialAdHide2(string adId,int param)
    {
        if (Hide)
        {
            return false;
        }
        return ao.Call<bool>("isNativeInterstitialAdHide2", adId,param);
    }

    /**激励视频广告是否执行*/
    public bool isRewardHide(int param)
    {
        if (Hide)
        {
           return false;
        }
        return ao.Call<bool>("isRewardHide", param);
    }

    /**获取渠道*/
    public string GetChanel()
    {
        if (Hide)
        {
            // When hidden, the literal string "Null" is returned instead of asking the activity.
            return "Null";
        }
        return ao.Call<string>("UChannel");
    }
    /**初始化插屏广告*/
    void UInitInterstitialAd(string adId,string openId,int param, int limit)
    {
        if (Hide)
        {
            return;
        }
        // The init calls pass the activity itself first, then adId, openId, param and limit.
        ao.Call("UInitInterstitialAd", ao ,adId,openId ,param, limit);
    }

    /**初始化插屏广告2*/
    void UInitInterstitialAd2(string adId, string openId, int param, int limit)
    {
        if (Hide)
        {
            return;
        }
        ao.Call("UInitInterstitialAd2", ao, adId, openId, param, limit);
    }

    /**初始化原生插屏广告*/
    void UInitNativeInterstitialAd(string adId,string openId, int param, int limit)
    {
        if (Hide)
        {
            return;
        }
        ao.Call("UInitNativeInterstitialAd", ao,adId, openId, param, limit);
    }

    /**初始化原生插屏广告2*/
    void UInitNativeInterstitialAd2(string adId, string openId, int param, int limit)
    {
        if (Hide)
        {
            return;
        }
        ao.Call("UInitNativeInterstitialAd2", ao, adId, openId, param, limit);
    }

    /**初始化组合原生插屏广告*/
    void UInitMultipleNativeInterstitialAd(string[] adId, string openId, int param, int limit)
    {
        if (Hide)
        {
            return;
        }
        ao.Call("UInitMultipleNativeInterstitialAd", ao, adId, openId, param, limit);
    }

    void initInterstitialAd2_Over(string adId)
    {
        if (Hide)
        {
            return;
        }
        ao.Call("initInterstitialAd2_Over",adId);
    }

    /**初始化全屏视频*/
    void UInitFullScreenVideo(string adId,string openId,int param, int limit)
    {
        if (Hide)
        {
            return;
        }
        ao.Call("UInitFullScreenVideo", ao, adId, openId, param, limit);
    }

    /**初始化激励视频*/
    void UInitReward(string adId,string openId,int param, int limit)
    {
        if (Hide)
        {
            return;
        }
        ao.Call("UInitReward", ao ,adId,openId,param, limit);

    }

    /**初始化Banner*/
    void UInitBanner(string adId,string openId,int gravity, int limit)
    {
        if (Hide)
        {
            return;
        }
        // For banners the third argument is a gravity value; Start passes 1.
        ao.Call("UInitBanner", ao,adId,openId,gravity, limit);
    }

    /**释放Banner*/
    void UCloseBanner()
    {
        if (Hide)
        {
            return;
        }
        ao.Call("UCloseBanner");
    }

    /**初始化组合模版Banner*/
    void UInitNativeTempletBanner(string adId,string openId,int gravity, int limit)
    {
        if (Hide)
        {
            return;
        }
        ao.Call("UInitNativeTempletBanner", ao,adId,openId,gravity,limit);
    }

    /**初始化组合原生Banner*/
    void UInitNativeBanner(string adId, string openId, int gravity, int limit)
    {
        if (Hide)
        {
            return;
        }
        ao.Call("UInitNativeBanner", ao, adId, openId, gravity, limit);
    }

    /**跳转到渠道市场*/
    void UJump2Market()
    {
        if (Hide)
        {
            return;
        }
        ao.Call("UJump2Market");
    }


    /// <summary>
    /// 展示渠道闪屏广告
    /// </summary>
    public void UShowSplashAd()
    {
        if (Hide)
        {
            return;
        }
        ao.Call("UShowSplashAd");
    }

    /**推广界面接口*/
    public void UPopularize()
    {
        if (Hide)
        {
            return;
        }

        ao.Call("UPopularize");
    }

    /// <summary>
    /// 原生链接
    /// </summary>
    public void UNativeLink()
    {
        if (Hide)
        {
            return;
        }

        ao.Call("UNativeLink", ao);
    }

    /// <summary>
    /// 显示Toast消息
    /// </summary>
    /// <param name="msg"></param>
    void ShowToast(string msg)
    {
        if (Hide)
        {
            return;
        }
        ao.Call("showToast",msg);
    }

    /**登陆 验证 防沉迷*/
    public void ULogin(bool hasParm = false)
    {
        if (Hide)
        {
            return;
        }
        // Without hasParm the Java method is called with no arguments. With it, the activity is
        // the single argument, so each form matches a different Java signature.
        if (hasParm == false) ao.Call("ULogin");
        else ao.Call("ULogin", ao);
    }
    public void UVerifiedInfo(bool hasParm = false)
    {
        if (Hide)
        {
            return;
        }
        if (hasParm == false) ao.Call("UVerifiedInfo");
        else ao.Call("UVerifiedInfo", ao);
    }
    public void ULeisure(bool hasParm = false)
    {
        if (Hide)
        {
            return;
        }
        if (hasParm == false) ao.Call("ULeisure");
        else ao.Call("ULeisure", ao);
    }

    /**显示插屏广告*/
    void ShowAd(ADType AD_TYPE, int Parm = 0,string ADID = "")
    {
        if (Hide)
        {
            return;
        }
        // Picks the Java show method. NORMAL_2 and NATIVE_2 also send ADID, the three banner types
        // send nothing, the rest send only Parm, and any other value does nothing.
        switch (AD_TYPE)
        {
            case ADType.NORMAL_1:
                ao.Call("UShowInterstitialAd", Parm);
                break;
            case ADType.NORMAL_2:
                ao.Call("UShowInterstitialAd2", ADID, Parm);
                break;
            case ADType.NATIVE_1:
                ao.Call("UShowNativeInterstitialAd", Parm);
                break;
            case ADType.NATIVE_2:
                ao.Call("UShowNativeInterstitialAd2", ADID,Parm);
                break;
            case ADType.NATIVE_MUL:
                ao.Call("UShowMultipleNativeInterstitialAd", Parm);
                break;
            case ADType.BANNER:
                ao.Call("UShowBanner");
                break;
            case ADType.BANNER_NATIVE:
                ao.Call("UShowNativeBanner");
                break;
            case ADType.BANNER_TEMPLET:
                ao.Call("UShowNativeTempletBanner");
                break;
            case ADType.REWARD:
                ao.Call("UShowReward",Parm);
                break;
            case ADType.FULLSCREENVIDEO:
                ao.Call("UShowFullScreenVideo", Parm);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 广告请求
    /// </summary>
    /// <param name="Sort">广告类型</param>
    /// <param name="ID">广告ID</param>
    /// <param name="AD_ID">备用ID</param>
    public void AdShowRequest_Unity(ADSort Sort, int ID = 0, string AD_ID = "")
    {
        // The log is written before the Hide check, so it appears on every platform.
        print("AdShowRequest_Unity");
        if (Hide)
        {
            return;
        }
        // With cps set, ID 1001 forces a full-screen video whatever Sort was passed. For example,
        // (IMAGE, 1001) ends in UShowFullScreenVideo(1001), while other IDs keep their sort.
        if (cps)
        {
            if (ID == 1001)
            {
                Sort = ADSort.FULLSCREENVIDEO; 
            }
        }

        // BANNER ignores ID, and IMAGE shows the first interstitial slot with ID as its param. For
        // example, the (IMAGE, 1) request from Revive calls UShowInterstitialAd(1).
        switch (Sort)
        {
            case ADSort.BANNER:
                ShowAd(ADType.BANNER);
                break;
            case ADSort.IMAGE:
                ShowAd(ADType.NORMAL_1,ID);
                break;
            case ADSort.REWARD:
                ShowAd(ADType.REWARD,ID);
                break;
            case ADSort.FULLSCREENVIDEO:
                ShowAd(ADType.FULLSCREENVIDEO, ID);
                break;
            default:
                Debug.LogError("This Sort is Undefine :" + Sort);
                break;
        }
    }

    /// <summary>
    /// 广告展示后的调用
    /// </summary>
    /// <param name="value"></param>
    public void OnADClick(Action value)
    {
        // The callback is stored before the request so that onAdClick can run it later on "101".
        // An AD build requests reward placement 101, other builds run the callback immediately,
        // and a second call first replaces a pending callback.
        curAction = value;

        if (m_SDKType == SDKType.AD)
            AdShowRequest_Unity(ADSort.REWARD, 101, "");
        else
            UnityCallBack();
    }

    IEnumerator ShowBanner(float time = 1.5f)
    {
        yield return new WaitForSeconds(time);
        AdShowRequest_Unity(ADSort.BANNER, 0, "");
    }

    private void UpdateShowBanner()
    {
        // Adds frame time and requests a banner once the total reaches UpdateShowBannerTime, then
        // restarts from zero, dropping any overshoot. For example, a 30-second interval at 60 fps
        // gives one request about every 1800 frames.
        m_time += Time.deltaTime;

        if (m_time >= UpdateShowBannerTime)
        {
            AdShowRequest_Unity(ADSort.BANNER);
            m_time = 0;
        }
    }
    public void ActiveBanner(bool open)
    {
        // Both branches reset the timer, so the next automatic request is a full interval away.
        // Opening shows a banner now and turns on the repeat; closing releases the banner and
        // turns the repeat off.
        if(open)
        {
            m_time = 0;
            AdShowRequest_Unity(ADSort.BANNER);
        }
        else
        {
            m_time = 0;
            UCloseBanner();
        }
        IsUpdateShowBanner = open;
    }
    //退出 游戏
    public void Quit_Unity()
    {
        print("SDKQuit");
        // Does not check Hide and uses a fresh activity handle rather than ao. The using block
        // disposes of the class handle.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            if (jo != null) jo.Call("UQuitGame",jo);

        }
    }
    public void Quit_UnityByType()
    {
        // A cps channel quits through Unity unless it is the exact-name channel from Start.
        // Otherwise NORMAL builds quit through Unity, and DEMO or AD builds call the Java quit.
        if(cps && !Chanel.Equals("爱奇艺"))
        {
            Application.Quit();
        }
        else
        {
            switch (m_SDKType)
            {
                case SDKType.NORMAL:
                    Application.Quit();
                    break;

                default:
                    Quit_Unity();
                    break;
            }
        }
    }

    private void onAdReady(object obj)
    {
    }
    private void onAdClose(object obj)
    {
        string curObj = "";
        if (obj == null) { return; }
        // A payload that is not a string becomes null here, and no case of the switch matches it.
        curObj = obj as string;
        switch (curObj)
        {
            case "":
                m_time = 0;
                break;
        }
    }

    private void onAdShow(object obj)
    {
    }
    private void onAdFailed(object obj)
    {
    }
    private void onAdClick(object obj)
    {
        string curObj = "";
        if (obj == null) { return; }
        curObj = obj as string;
               
        // Only reward placement "101", the one OnADClick requests, runs the pending callback.
        if (curObj == "101")
            UnityCallBack();
    }

    private void onShowMsg(object obj)
    {
        string curObj = "";
        if (obj == null) { return; }
        curObj = obj as string;
        // The payload is read as id_flag. For example, "101_0" shows a resource-not-ready toast
        // for the reward placement, while "101_1", or anything that does not split into exactly
        // two parts, is ignored.
        string[] objs = curObj.Split('_');

        if (objs.Length != 2) return;
        if (objs[1] == "1") return;

        string id = objs[0];
        if (id == "101") ShowToast("资源未准备好");
    }

    #region UnityCallBack
    // 回调 actiion
    void UnityCallBack()
    {
        // Clearing after the call means a later "101" with no new OnADClick runs nothing.
        if (curAction != null)
            curAction();
        curAction = null;
    }
    #endregion
}
