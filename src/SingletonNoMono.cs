/// <summary>
/// Lazily creates one shared T with its parameterless constructor on first Instance access and
/// calls Init once; the instance is never cleared.
/// </summary>
public class SingletonNoMono<T> where T : SingletonNoMono<T>, new()
{
    private static T m_Instance;
    public static T Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new T();
                m_Instance.Init();
            }

           

            return m_Instance;
        }
    }

    protected virtual void Init()
    {

    }
}
