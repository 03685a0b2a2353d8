/*
 * Property window: Awake registers it with Client and makes the current window's Back button
 * return to the main window.
 */
using UnityEngine;

/// <summary>
/// 属性窗口
/// </summary>
public class UIProperty : MonoBehaviour
{
    void Awake()
    {
        Client client = Client.m_GetInstance();
        client.m_PropertyWin = this;
        client.m_CurrentWindow.transform.Find("Back").GetComponent<UIGameEvent>().onClick = (obj, index) => client.ShowMainWindow();
    }
}
