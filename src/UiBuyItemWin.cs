/*
 * Gold shop window. Awake wires Back and one button per Comm.GOLD_COUNT entry, named Gold0, Gold1
 * and so on, to order through the SDK. Update rewrites the player's gold on every frame.
 */
using UnityEngine;

/// <summary>
/// 杂项窗口：每个 Comm.GOLD_COUNT 金币包一个按钮，m_nIndex 为金币包索引
/// </summary>
public class UiBuyItemWin : MonoBehaviour
{
    UILabel m_Gold = null;                      //金币显示

    void Awake()
    {
        Client client = Client.m_GetInstance();
        client.m_BuyItemWin = this;
        Transform win = client.m_CurrentWindow.transform;
        win.Find("Back").GetComponent<UIGameEvent>().onClick = (obj, index) => client.ShowMainWindow();
        for (int i = 0; i < Comm.GOLD_COUNT.Length; i++)
        {
            // The order uses the clicked button's m_nIndex, not the loop variable i, so each
            // button orders the pack set in its own m_nIndex.
            win.Find("Gold" + i).GetComponent<UIGameEvent>().onClick = (obj, index) => client.m_RunSdk.Order(index);
        }
        m_Gold = win.Find("Gold").GetComponent<UILabel>();
    }

    void Update()
    {
        m_Gold.text = Client.m_GetInstance().m_nPlayerBase.m_nGold.ToString();
    }
}
