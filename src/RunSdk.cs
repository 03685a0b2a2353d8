/*
 * Bridges the game to the current Android activity. The getters call activity methods and fall
 * back to fixed defaults when a call throws. Order and Exchange send requests, and the activity
 * answers through OrderBack and ExchangeBack as strings, which are passed on to the client's
 * windows. Start registers this instance on the client and sets jo, which the bridge calls need.
 */
using UnityEngine;

public class RunSdk : MonoBehaviour 
{
	AndroidJavaClass jc;
	AndroidJavaObject jo;
	
	void Start () 
	{
		Client.m_GetInstance().m_RunSdk = this;
			
		jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
	}
	
	public string GetCompanyDesc()
	{
		try
		{
			return jo.Call<string>("GetCompanyDesc");
		}
		catch(System.Exception)
		{
			return "游戏名称：侠盗狂野摩托飞车\n应用类型：赛车竞速";
		}
	}
	
	public int GetPhoneType()
	{
		try
		{
			return jo.Call<int>("GetPhoneType");
		}
		catch(System.Exception)
		{
		}
		return 1;
	}
	
	public int GetPopupOrder()
	{
		try
		{
			return jo.Call<int>("GetPopupOrder");
		}
		catch(System.Exception e)
		{
			// Unlike the other getters, a failure here is logged before the default 0 is returned.
			Debug.LogError("RunSdk::GetPopupOrder() error="+e.ToString()+",屏蔽主动弹支付");
			return 0;
		}
	}
	
	public int GetOneClickBuy()
	{
		try
		{
			return jo.Call<int>("GetOneClickBuy");
		}
		catch(System.Exception)
		{
			return 1;
		}
	}
	
	public int GetMoreGame()
	{
		try
		{
			return jo.Call<int>("GetMoreGame");
		}
		catch(System.Exception)
		{
		}
		return 1;
	}
	
	public int GetExchange()
	{
		try
		{
			return jo.Call<int>("GetExchange");
		}
		catch(System.Exception)
		{
		}
		return 0;
	}
	
	public int GetShowNextMoto()
	{
		try
		{
			return jo.Call<int>("GetShowNextMoto");
		}
		catch(System.Exception)
		{
		}
		return 1;
	}
	
	public void Order(int nId)
	{
		Debug.Log("支付请求: "+nId);
		jo.Call("Order",nId);
	}
	
	public void OrderBack(string str)
	{
		// Expects "result,id" with integer parts: "1,12" gives nPax 1 and nId 12 and is reported
		// as success, nPax 0 reports failure, and any other value counts as success.
		string[] split = str.Split(',');
		int nPax = int.Parse(split[0]);
		int nId = int.Parse(split[1]);
		
		if(nPax==0)
		{
			Client.m_GetInstance().m_PromptWin.m_Open("支付失败");
		}
		else
		{
			Client.m_GetInstance().m_PromptWin.m_Open("支付成功");
		}
		
		Client.m_GetInstance().m_PublicWin.m_BuyItemBack(nPax,nId);
	}
	
	public void MoreGame()
	{
		try
		{
			jo.Call("MoreGame");
		}
		catch(System.Exception)
		{
		}
	}
	
	public void Exchange(string code)
	{
		Debug.Log("兑换请求: "+code);
		try
		{
			jo.Call("Exchange",code);
		}
		catch(System.Exception)
		{
		}
	}
	
	public void ExchangeBack(string str)
	{
		Debug.Log("兑换回调: "+str);
		// The string must be a plain integer, and it is handed unchanged to the main window.
		int n = int.Parse(str);
		
		Client.m_GetInstance().m_MainWin.m_ExchangeBack(n);
	}
	
	public int ExitGame()
	{
		try
		{
			return jo.Call<int>("ExitGame");
		}
		catch(System.Exception)
		{
		}
		return 1;
	}
	public void OnExitGame()
	{
		Application.Quit();
	}
	public int GetIsShowShopFlag()
	{
		try
		{
			return jo.Call<int>("GetIsShowShopFlag");
		}
		catch(System.Exception)
		{
		}
		return 1;
	}
}
