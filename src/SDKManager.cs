/*
 * Holds settings that the native Android side pushes in as strings through the Set methods, and
 * exposes them read-only to the game. It also routes ads and payments to the Android activity. Pay
 * and PlayAds store a single callback and then call the activity. The native side answers later
 * through OnPayFinish or OnCloseAdvertising, which invoke the stored callback. Ad requests can be
 * filtered by a percentage roll and delayed by a coroutine before they reach the activity.
 * GetPrice chooses a package price from the configured carrier type.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class SDKManager :Singleton<SDKManager>
{
    #region 属性
    public OperateType Operate { get { return operate; } }
    public PackageType EnterMainPanel { get { return m_mainpanelPackage; } }
    public PackageType EnterVehiclePanel { get { return m_vehiclepanelPackage; } }
    public PackageType QuitGamel { get { return m_quitgamePackage; } }
    public PackageType EnterLevelSelectPanel { get { return m_selectlevelPackage; } }
    public PackageType ThreePackage { get { return m_threePackage; } }
    public int ThreePackageIndex { get { return m_threePackageIndex; } }
    public ButtonType MButtonType { get { return m_buttonType; } }

    public bool IsCheatBuy { get { return m_isCheatBuy; } }
    public bool IsCheatClose { get { return m_isCheatClose; } }
    public int PriceOpactiy { get { return priceOpacity; } }
    public string AboutDesc { get { return m_about; } }
    public bool ShowMoreGame { get { return m_showMoreGame; } }
    public PackageType BattlePackage { get { return m_battlePackage; } }
    #endregion
    #region 配置字段
    //设置标志
    private OperateType operate;
    private PackageType m_mainpanelPackage;
    private PackageType m_vehiclepanelPackage;
    private PackageType m_quitgamePackage;
    private PackageType m_selectlevelPackage;
    private PackageType m_threePackage;
    private int m_threePackageIndex;
    private ButtonType m_buttonType;

    //设置反作弊
    private bool m_isCheatBuy;
    private bool m_isCheatClose;

    //设置价格透明度
    private int priceOpacity;

    //关于游戏
    private string m_about;
    private bool m_showMoreGame;
    private PackageType m_battlePackage;
    #endregion
    #region 支付回调
    //支付回调
    Action<PayResult> PayFinishEvent;
    /// <summary>
    /// Each setter parses the text it receives: int.Parse throws on non-numeric text, and the cast
    /// accepts any integer, even one matching no enum member.
    /// </summary>
    public void SetButton(string value)
    {
        m_buttonType = (ButtonType)int.Parse(value);
    }

    public void SetOperate(string value)
    {
        operate = (OperateType)int.Parse(value);
    }

    public void SetThreePopPackage(string value)
    {
        m_threePackage = (PackageType)int.Parse(value);
    }

    public void SetEnterMainPanelPopPackage(string value)
    {
        m_mainpanelPackage = (PackageType)int.Parse(value);
    }
    public void SetQuitGamePopPackage(string value)
    {
        m_quitgamePackage = (PackageType)int.Parse(value);
    }

    public void SetEnterVehiclePanelPopPackage(string value)
    {
        m_vehiclepanelPackage = (PackageType)int.Parse(value);
    }

    public void SetEnterSelectLevelPopPackage(string value)
    {
        m_selectlevelPackage = (PackageType)int.Parse(value);
    }

    public void SetThreePopIndex(string value)
    {
        m_threePackageIndex = int.Parse(value);
    }
    //设置反作弊
    public void SetCheatBuy(string value)
    {
        m_isCheatBuy = bool.Parse(value);
    }

    public void SetCheatClose(string value)
    {
        m_isCheatClose = bool.Parse(value);
    }

    //设置价格透明度
    public void SetPriceOpactiy(string value)
    {
        priceOpacity = int.Parse(value);
    }
    //关于游戏
    public void SetAbout(string value)
    {
        m_about = value;
    }
    public void SetMoreGame(string value)
    {
        m_showMoreGame = bool.Parse(value);
    }

    public void SetBattlePackage(string value)
    {
        m_battlePackage = (PackageType)int.Parse(value);
    }

    /// <summary>
    /// PayFinishEvent holds the handler from the latest Pay call, so a second Pay replaces the
    /// first handler before it is answered.
    /// </summary>
    public void OrderSuccess()
    {
        PayFinishEvent(PayResult.Success);
    }

    public void OrderFailed()
    {
        PayFinishEvent(PayResult.Failed);
    }

    public void OrderCancel()
    {
        PayFinishEvent(PayResult.Cancel);
    }

    public void OnPayFinish(string result)
    {
        // Codes "0", "1" and "2" mean success, failure and cancel; any other string is ignored and
        // no handler runs.
        switch (result)
        {
            case "0":
                OrderSuccess();
                break;
            case "1":
                OrderFailed();
                break;
            case "2":
                OrderCancel();
                break;

        }
    }
    #endregion

    #region 广告功能
    public enum AdsType { Banner }
    public enum BannerType { Bottom }

    Action ADFinishEvent;

    float intervalAD = 0;

    public void OnCloseAdvertising(string str)
    {
        if (ADFinishEvent != null)
        {
            ADFinishEvent();
        }
    }

    /// <summary>
    /// 播放广告
    /// </summary>
    /// <param name="probability">概率</param>
    /// <param name="index">序号</param>
    /// <param name="call">广告完毕回调</param>
    /// <param name="delayTimes">延迟时长</param>
    public void PlayAds(int probability, int index, Action call = null,float delayTimes = 0)
    {
        // probability is a percentage, so values outside 1 to 100 play nothing. Range(1, 101)
        // yields 1 to 100, so with probability 30 the ad plays for rolls 1 to 30, which is 30 of
        // 100 outcomes.
        if (1 > probability || probability > 100)
        {
            return;
        }
    
        int ranNum = UnityEngine.Random.Range(1, 101);
        if (probability < ranNum)
        {
            return;
        }


        StartCoroutine(WaitToAD(index ,call, delayTimes));
    }

    /// <summary>
    /// 延迟后播放横幅广告
    /// </summary>
    public void PlayAds(AdsType type, BannerType banner, Action call = null, float delayTimes = 0)
    {
        // The banner overload sends the enum's integer as the index, 0 for Banner, and ignores
        // banner.
        StartCoroutine(WaitToAD((int)type, call, delayTimes));
    }

    System.Collections.IEnumerator WaitToAD(int index, Action call = null, float delayTimes = 0)
    {
        yield return new WaitForSeconds(delayTimes);
        // Only two arguments are passed, so this resolves to PlayAds(int, Action), which makes the
        // Android call without another roll.
        PlayAds(index, call);
    }
	
	void Update () {
        intervalAD += Time.deltaTime;
	}

    /// <summary>
    /// 播放广告
    /// </summary>
    /// <param name="index">序号</param>
    /// <param name="call">广告完毕回调</param>
    public void PlayAds(int index, Action call = null)
    {
        // Only the latest callback is kept, and OnCloseAdvertising runs it when the native side
        // reports the ad closed.
        ADFinishEvent = call;

        try
        {
            CallToAndroid("PlayAds", index);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }
    #endregion

    #region 支付功能
    public void Pay(int index, Action<PayResult> call)
    {
        PayFinishEvent = call;

        try
        {
            CallToAndroid("Pay", index);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }
    #endregion

    #region 调用安卓功能

    /// <summary>
    /// The activity is fetched anew on each call. A Java-side error surfaces here as a C#
    /// exception, which each caller in this class catches and logs.
    /// </summary>
    private void CallToAndroid(string functionName, params object[] args)
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call(functionName, args);
    }

    /// <summary>
    /// 显示游戏
    /// </summary>
    public void ShowMoreGameModul()
    {
        try
        {
            CallToAndroid("MoreGame");
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }
    #endregion

    private string GetPackageID()
    {
        int n = UnityEngine.Random.Range(10000, 10013);
        return n.ToString();
    }

    #region 获取价格
    /// <summary>
    /// 获取同一个包不同运营商之间的价格差
    /// </summary>
    /// <param name="pack"></param>
    /// <returns></returns>
    public float GetPrice(Package pack)
    {
        float price = 0;
        // Carrier types other than the three listed fall back to CMPrice.
        switch (Operate)
        {
            case OperateType.CM:
                price = pack.CMPrice;
                break;
            case OperateType.CU:
                price = pack.CUPrice;
                break;
            case OperateType.CT:
                price = pack.CTPrice;
                break;
            default:
                price = pack.CMPrice;
                break;
        }
      
        return price;
    }
    #endregion

}
