/*
 * Dialog window that only registers itself with Client on Awake.
 */
using UnityEngine;

/// <summary>
/// 对话窗口
/// </summary>
public class UiDialog : MonoBehaviour
{
    void Awake()
    {
        Client.m_GetInstance().m_DialogWin = this;
    }
}
