/*
 * Weapon window: Awake registers it with Client and makes the current window's Back button return
 * to the main window.
 */
using UnityEngine;

/// <summary>
/// 武器窗口
/// </summary>
public class UIWeapon : MonoBehaviour
{
    void Awake()
    {
        Client client = Client.m_GetInstance();
        client.m_WeaponWin = this;
        client.m_CurrentWindow.transform.Find("Back").GetComponent<UIGameEvent>().onClick = (obj, index) => client.ShowMainWindow();
    }
}
