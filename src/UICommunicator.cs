/*
 * Keeps directional input for other code to read. Every frame, Update overwrites Horizontal and
 * Vertical from the Unity input axes and calls getKeyDownCode. The Available and UpAvailable
 * methods set the same fields to ±1 on press and 0 on release, and show the new value in the
 * prompt window. Releasing up, down or back also fires the missile, nitrogen or interrupt event in
 * the scene window while KBDController reports isOnPlay.
 */
using UnityEngine;

public partial class UICommunicator : Singleton<UICommunicator> {

    public float Horizontal;
    public float Vertical;
    public bool isEnter = false;
    
    void Update()
    {
        Horizontal = Input.GetAxis("Horizontal");
        Vertical = Input.GetAxis("Vertical");
        getKeyDownCode();
    }

   

    /// <summary>
    /// Values set here last only until the next Update, which overwrites both axes from
    /// Input.GetAxis.
    /// </summary>
    public void AvailableLeft()
    {
        Horizontal = -1.0f;
        Client.m_GetInstance().m_PromptWin.m_Open("向左：" + Horizontal);
    }

    public void AvailableRight()
    {
        Horizontal = 1.0f;
        Client.m_GetInstance().m_PromptWin.m_Open("向右：" + Horizontal); 
    }
    public void AvailableUp()
    {
        Vertical = 1.0f;
        Client.m_GetInstance().m_PromptWin.m_Open("向上：" + Vertical); 
    }

    public void AvailableDown()
    {
        Vertical = -1.0f;
        Client.m_GetInstance().m_PromptWin.m_Open("向下：" + Vertical); 
    }

    public void AvailableBack()
    {
        
    }
    public void AvailableSure()
    {
        
    }

    public void UpAvailableLeft()
    {
        Horizontal = 0.0f;
        Client.m_GetInstance().m_PromptWin.m_Open("向左：" + Horizontal); 
    }

    public void UpAvailableRight()
    {
        Horizontal = 0.0f;
        Client.m_GetInstance().m_PromptWin.m_Open("向右：" + Horizontal);
    }
    /// <summary>
    /// The missile fires on release, not on press, and only while isOnPlay is true.
    /// </summary>
    public void UpAvailableUp()
    {
        Vertical = 0.0f;
        Client.m_GetInstance().m_PromptWin.m_Open("向上：" + Vertical); 
        if (Singleton<KBDController>.Instance.isOnPlay)
        {
            Client.m_GetInstance().m_SceneWin.m_Missle_Event(null, 0); 
        }
    }

    public void UpAvailableDown()
    {
        Vertical = 0.0f;
        Client.m_GetInstance().m_PromptWin.m_Open("向下：" + Vertical);
        if (Singleton<KBDController>.Instance.isOnPlay)
        {
            Client.m_GetInstance().m_SceneWin.m_Nitrogen_Event(null, 0); 
        }
    }

    public void UpAvailableBack()
    {
        if (Singleton<KBDController>.Instance.isOnPlay)
        {
            Client.m_GetInstance().m_SceneWin.m_SceneWind_InterruptBt_Event(null, 0); 
        }
        
    }

    /// <summary>
    /// isEnter is set to true here and never reset in this class.
    /// </summary>
    public void UpAvailableSure()
    {
        isEnter = true;         
    }
}
