/*
 * Gives a MonoBehaviour subclass T one shared instance, hosted on a GameObject named GameSystem.
 * The getter creates that object if it is missing and adds the component if it is absent, then
 * calls Init once. Awake stores the instance and OnDestroy clears it, so the next access finds or
 * builds a new one.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    private static T m_Instance = null;

    public static T Instance
    {
        get
        {
            if (m_Instance == null)
            {
                GameObject go = GameObject.Find("GameSystem");

                if (go == null)
                {
                    go = new GameObject("GameSystem");
                }

                m_Instance = go.GetComponent<T>();
                if (m_Instance == null)
                {
                    m_Instance = go.AddComponent<T>();
                }

                m_Instance.Init();
            }
            return m_Instance;
        }
    }

    protected virtual void Init()
    {

    }

    /// <summary>
    /// A component that wakes before any Instance access is stored here without Init being called.
    /// </summary>
    protected void Awake()
    {
        m_Instance = this as T;
    }

    protected void OnDestroy()
    {
        m_Instance = null;
    }

}
