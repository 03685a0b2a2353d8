/*
 * Prompt box. Awake registers it with Client and finds its PromptWin child; m_Open shows that
 * child with the given text. Nothing here hides it again.
 */
using UnityEngine;

/// <summary>
/// 提示窗口
/// </summary>
public class PromptWin : MonoBehaviour
{
    GameObject m_View = null;                   //提示界面

    void Awake()
    {
        Client.m_GetInstance().m_PromptWin = this;
        m_View = transform.Find("PromptWin").gameObject;
    }

    public void m_Open(string text)
    {
        m_View.SetActive(true);
        m_View.transform.Find("Label").GetComponent<UILabel>().text = text;
    }
}
