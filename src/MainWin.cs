/*
 * Main menu window. Awake registers it with Client and finds the five menu buttons by child name
 * under Client's current window, so that window must already be current. It then points each
 * button at one of Client's window switches. m_ExchangeBack turns an exchange result into a
 * prompt.
 */
using UnityEngine;

/// <summary>
/// 主窗口
/// </summary>
public class MainWin : MonoBehaviour
{
    void Awake()
    {
        Client client = Client.m_GetInstance();
        client.m_MainWin = this;
        Transform win = client.m_CurrentWindow.transform;
        win.Find("MapBt").GetComponent<UIGameEvent>().onClick = (obj, index) => client.ShowMapWindow();
        win.Find("MotoBt").GetComponent<UIGameEvent>().onClick = (obj, index) => client.ShowMotoChangerWindow();
        win.Find("ShopBt").GetComponent<UIGameEvent>().onClick = (obj, index) => client.ShowBuyItemWindow();
        win.Find("PropertyBt").GetComponent<UIGameEvent>().onClick = (obj, index) => client.ShowPorpertyWindow();
        win.Find("WeaponBt").GetComponent<UIGameEvent>().onClick = (obj, index) => client.ShowWeaponWindow();
    }

    /// <summary>
    /// 兑换回调：n 非0为成功
    /// </summary>
    public void m_ExchangeBack(int n)
    {
        Client.m_GetInstance().m_PromptWin.m_Open(n != 0 ? "兑换成功" : "兑换失败");
    }
}
