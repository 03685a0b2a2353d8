/*
 * Shared window. It holds the exit prompt, whose Sure button quits and whose Cancel button hides
 * it again, and m_ShowExitWin only reveals that prompt. On a zero payment result, m_BuyItemBack
 * changes neither gold nor saved data.
 */
using UnityEngine;

/// <summary>
/// 公共窗口：退出提示与购买回调
/// </summary>
public class UIPublicWin : MonoBehaviour
{
    GameObject m_ExitWin = null;                //退出提示

    void Awake()
    {
        Client.m_GetInstance().m_PublicWin = this;
        m_ExitWin = transform.Find("UIPublicPanel/ExitWin").gameObject;
        // In the host, Quit sets Application.isQuit, which ends its command loop.
        m_ExitWin.transform.Find("Sure").GetComponent<UIGameEvent>().onClick = (obj, index) => Application.Quit();
        m_ExitWin.transform.Find("Cancel").GetComponent<UIGameEvent>().onClick = (obj, index) => m_ExitWin.SetActive(false);
    }

    public void m_ShowExitWin()
    {
        m_ExitWin.SetActive(true);
    }

    /// <summary>
    /// 购买金币回调：nPax 非0为支付成功，得到 Comm.GOLD_COUNT[nId] 金币并保存
    /// </summary>
    public void m_BuyItemBack(int nPax, int nId)
    {
        if (nPax != 0)
        {
            PlayerBase player = Client.m_GetInstance().m_nPlayerBase;
            player.m_UseGold(Comm.GOLD_COUNT[nId]);
            player.SaveCurrency();
        }
    }
}
