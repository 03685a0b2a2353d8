// Stand-in for NGUI: UIRoot, UILabel, UISprite, TweenScale, UICamera and NGUITools. Nothing is drawn.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public int activeHeight = 720;

    void Update()
    {
        transform.localScale = Vector3.one * (2f / activeHeight);
    }
}

public class UILabel : MonoBehaviour
{
    public string text = "";
}

public class UISprite : MonoBehaviour
{
    public string spriteName = "";
    float m_fFill = 1;
    public float fillAmount { get { return m_fFill; } set { m_fFill = value < 0 ? 0 : value > 1 ? 1 : value; } }
}

public class TweenScale : MonoBehaviour
{
    float m_fTime;

    void Update()
    {
        m_fTime += Time.deltaTime;
        float t = m_fTime % 2;
        // A fixed 1 to 1.2 ping-pong; NGUI's TweenScale uses its from, to and duration.
        transform.localScale = Vector3.one * (1 + 0.2f * (t < 1 ? t : 2 - t));
    }
}

public class UICamera : MonoBehaviour { }

public static class NGUITools
{
    public static void Destroy(Object obj) { Object.Destroy(obj); }
}
