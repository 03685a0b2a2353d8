/*
 * Reads a JSON array of templates from Resources/Config/<name> and finds entries by the id
 * function given at construction. m_Create must run before lookups, or the list stays empty.
 * m_GetTemplate searches in order, returns the first match when ids repeat, and gives default(T),
 * null for classes, when no id matches.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// 静态数据管理：从 Resources/Config/名称.json 读取模板数组
/// </summary>
public class TemplateManager<T>
{
    public List<T> m_List = new List<T>();              //模板列表
    string m_strName;                                   //配置文件名
    System.Func<T, int> m_GetId;                        //模板ID

    public TemplateManager(string strName, System.Func<T, int> getId)
    {
        m_strName = strName;
        m_GetId = getId;
    }

    public void m_Create()
    {
        TextAsset text = Resources.Load("Config/" + m_strName) as TextAsset;
        m_List = JsonConvert.DeserializeObject<List<T>>(text.text);
    }

    public T m_GetTemplate(int nId)
    {
        return m_List.Find(t => m_GetId(t) == nId);
    }
}
