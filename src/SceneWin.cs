/*
 * Race window. Start builds a Scene for the level at PlayerBase.m_nChangerMapIndex, updates the
 * loading window and turns on KBDController play. Update advances the scene by the frame time
 * unless paused, and OnDestroy releases the map and turns play off. The other methods are button
 * handlers acting on the player motorcycle and the breakable trucks.
 */
using UnityEngine;

/// <summary>
/// 比赛窗口：创建选中关卡的场景，响应比赛按键
/// </summary>
public class SceneWin : MonoBehaviour
{
    public Scene m_Scene = null;                //比赛场景
    /// <summary>
    /// UIRevive.Close clears this flag; while it is set, race time, rank and movement stand still.
    /// </summary>
    public bool m_bIsPase = false;              //暂停（复活窗口打开时）

    void Awake()
    {
        Client.m_GetInstance().m_SceneWin = this;
    }

    void Start()
    {
        Client client = Client.m_GetInstance();
        m_Scene = new Scene();
        m_Scene.m_Create(client.m_nPlayerBase.m_lLevelItems[client.m_nPlayerBase.m_nChangerMapIndex]);
        client.SetLoadingWindow(0);
        Singleton<KBDController>.Instance.isPlaying(true);
    }

    void Update()
    {
        if (!m_bIsPase)
        {
            m_Scene.m_Update(Time.deltaTime);
        }
    }

    void OnDestroy()
    {
        // If the window is destroyed before Start runs, no Scene exists yet and there is no map to
        // release.
        if (m_Scene != null)
        {
            m_Scene.m_Release();
        }
        Singleton<KBDController>.Instance.isPlaying(false);
    }

    // 导弹：击飞前方导弹射程内最近的可击毁卡车
    public void m_Missle_Event(GameObject obj, int index)
    {
        Transform moto = m_Scene.m_MyMoto.m_Obj.transform;
        Car target = null;
        // Starting at the missile range admits only trucks within it, and each hit narrows the
        // range. With range 50 and trucks ahead at 30 and 20, the one at 20 is picked.
        float nearest = Comm.MISSLEATTACKDIS;
        foreach (Car car in m_Scene.m_BreachCarList)
        {
            if (car.m_eStatus == CarState.STATUS.EJECT || car.m_eStatus == CarState.STATUS.DEATH)
            {
                continue;
            }
            Vector3 offset = car.m_Obj.transform.position - moto.position;
            // A positive dot product keeps trucks in front of the bike; a truck exactly beside or
            // behind it is never chosen.
            if (Vector3.Dot(offset, moto.forward) > 0 && offset.magnitude <= nearest)
            {
                nearest = offset.magnitude;
                target = car;
            }
        }
        if (target != null)
        {
            target.m_ChangeToEject();
            m_Scene.m_nKill_Num++;
        }
    }

    // 氮气加速
    public void m_Nitrogen_Event(GameObject obj, int index)
    {
        // The boost time is set, not added to, so pressing again during a boost only refills it to
        // the full time.
        m_Scene.m_MyMoto.m_nNitrogenTime = Comm.MAX_NITROGEN_TIME;
    }

    // 中断比赛
    public void m_SceneWind_InterruptBt_Event(GameObject obj, int index)
    {
        Client.m_GetInstance().ShowMainWindow();
    }

    public void m_Left_Event(GameObject obj, bool isPress, int index)
    {
        // Releasing either turn key straightens the bike, even while the other turn key is still
        // held.
        m_Scene.m_MyMoto.m_nDir = isPress ? -1 : 0;
    }

    public void m_Right_Event(GameObject obj, bool isPress, int index)
    {
        m_Scene.m_MyMoto.m_nDir = isPress ? 1 : 0;
    }
}
