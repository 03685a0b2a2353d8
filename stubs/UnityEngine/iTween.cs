// Stand-in for iTween: ShakePosition shakes its target at random within the amount for the time,
// then puts it back; Pause stops the tweens on an object.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { easeInOutQuad }

    Vector3 m_Amount, m_Origin;
    float m_fTime;
    bool m_bLocal;

    public static void ShakePosition(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.m_Amount = (Vector3)args["amount"];
        tween.m_fTime = System.Convert.ToSingle(args["time"]);
        tween.m_bLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
        tween.m_Origin = tween.m_bLocal ? target.transform.localPosition : target.transform.position;
    }

    public static void Pause(GameObject target)
    {
        foreach (iTween tween in target.GetComponentsInChildren<iTween>()) tween.enabled = false;
    }

    void Update()
    {
        m_fTime -= Time.deltaTime;
        Vector3 p = m_Origin;
        if (m_fTime > 0)
            p += new Vector3(Random.Range(-1f, 1f) * m_Amount.x, Random.Range(-1f, 1f) * m_Amount.y, Random.Range(-1f, 1f) * m_Amount.z);
        else
            Destroy(this);
        if (m_bLocal) transform.localPosition = p; else transform.position = p;
    }
}
