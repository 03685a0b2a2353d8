using UnityEngine;

/// <summary>
/// 按钮事件：KBDController 的模拟点击与 NGUI 的 OnClick 都调用 onClick(按钮, m_nIndex)
/// </summary>
public class UIGameEvent : MonoBehaviour
{
    public int m_nIndex = 0;                                    //按钮序号
    public System.Action<GameObject, int> onClick = null;      //点击回调

    void OnClick()
    {
        if (onClick != null)
        {
            onClick(gameObject, m_nIndex);
        }
    }
}
