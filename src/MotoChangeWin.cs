/*
 * Motorcycle window. Awake registers it with Client, makes Back return to the main window, and
 * places a copy of the current motorcycle's prefab under the Show child.
 */
using UnityEngine;

/// <summary>
/// 机车窗口：旋转展示当前摩托车
/// </summary>
public class MotoChangeWin : MonoBehaviour
{
    void Awake()
    {
        Client client = Client.m_GetInstance();
        client.m_MotoChangeWin = this;
        Transform win = client.m_CurrentWindow.transform;
        win.Find("Back").GetComponent<UIGameEvent>().onClick = (obj, index) => client.ShowMainWindow();
        GameObject moto = GameObject.Instantiate(Resources.Load("Perfabs/" + client.m_nPlayerBase.GetCurrentTemplate().m_strMesh)) as GameObject;
        moto.transform.parent = win.Find("Show");
    }
}
