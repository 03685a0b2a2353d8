/*
 * Cycles a UISprite through the sprite names m_strName+"0" up to m_strName+(m_nCount-1), moving to
 * the next frame each time more than 0.04 seconds have built up.
 */
using UnityEngine;
using System.Collections;

public class FrameAnimation : MonoBehaviour
{
    public int m_nCount = 3;
    public string m_strName=string.Empty;
    private int m_nIndex;
    private float m_nTime;
    ArrayList m_NameList = new ArrayList();
    void Start()
    {
        for (int i = 0; i < m_nCount; i++)
        {
            m_NameList.Add(m_strName + i.ToString());
        }
    }

    // Update is called once per frame
    void Update()
    {
        m_nTime+=Time.deltaTime;
        if (m_nTime > 0.04f)
        {
            transform.GetComponent<UISprite>().spriteName = m_NameList[m_nIndex].ToString();
            m_nIndex++;
            if (m_nIndex >= m_nCount)
            {
                m_nIndex = 0;
            }
            // Resetting to zero drops any time beyond 0.04 s, so the frame step depends on how the
            // frame times fall.
            m_nTime = 0f;
        }
    }
}
