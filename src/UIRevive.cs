/*
 * Revive panel. m_Init shows it with only the Rank part (type 1) or the Kill part (type 2)
 * visible, or neither for any other type, and stops KBDController play. Close hides it, clears
 * SceneWin's pause flag and resumes play. m_Init does not set that pause flag itself.
 */
using UnityEngine;

/// <summary>
/// 复活窗口：类型1 名次落后，类型2 击杀不足
/// </summary>
public class UIRevive : MonoBehaviour
{
    GameObject m_Panel = null;

    void Awake()
    {
        m_Panel = transform.Find("Panel").gameObject;
        m_Panel.transform.Find("Close").GetComponent<UIGameEvent>().onClick = (obj, index) => Close();
    }

    public void m_Init(int type)
    {
        m_Panel.SetActive(true);
        m_Panel.transform.Find("Rank").gameObject.SetActive(type == 1);
        m_Panel.transform.Find("Kill").gameObject.SetActive(type == 2);
        Singleton<KBDController>.Instance.isPlaying(false);
    }

    public void Close()
    {
        m_Panel.SetActive(false);
        Client.m_GetInstance().m_SceneWin.m_bIsPase = false;
        Singleton<KBDController>.Instance.isPlaying(true);
    }
}
