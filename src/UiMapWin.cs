/*
 * Level map. Awake wires Back and every child UIGameEvent whose name starts with Level, showing
 * its lock child when that level's state is 2. Clicking a locked level only prompts. Otherwise the
 * click stores the index, passes the level's name and type to the loading window and opens the
 * battle window, whose SceneWin reads that index at Start.
 */
using UnityEngine;

/// <summary>
/// 地图窗口：每个关卡一个按钮，m_nIndex 为关卡索引
/// </summary>
public class UiMapWin : MonoBehaviour
{
    void Awake()
    {
        Client client = Client.m_GetInstance();
        client.m_MapWin = this;
        Transform win = client.m_CurrentWindow.transform;
        win.Find("Back").GetComponent<UIGameEvent>().onClick = (obj, index) => client.ShowMainWindow();
        foreach (UIGameEvent level in win.gameObject.GetComponentsInChildren<UIGameEvent>())
        {
            if (level.name.StartsWith("Level"))
            {
                level.onClick = m_Level_Event;
                level.transform.Find("lock").gameObject.SetActive(client.m_nPlayerBase.m_lLevelItems[level.m_nIndex].m_nState == 2);
            }
        }
    }

    void m_Level_Event(GameObject obj, int index)
    {
        Client client = Client.m_GetInstance();
        LevelItem level = client.m_nPlayerBase.m_lLevelItems[index];
        if (level.m_nState == 2)
        {
            client.m_PromptWin.m_Open("关卡未解锁");
            return;
        }
        // This must be set before ShowBattleWindow, because SceneWin.Start builds the race from
        // this index.
        client.m_nPlayerBase.m_nChangerMapIndex = index;
        client.SetLoadingWindow(2, level.m_nTemplate.m_strName, level.m_nTemplate.m_nType);
        client.ShowBattleWindow();
    }
}
