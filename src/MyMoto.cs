/*
 * Player motorcycle. The constructor spawns the current model at the road's birth point and takes
 * its speed from the model's per-level table. Each m_Update moves it forward and sideways for the
 * elapsed time, adding the boost while nitrogen time remains. It then reports the forward step to
 * the road-length bar.
 */
using UnityEngine;

/// <summary>
/// 玩家摩托：向前行驶，转向时横移，氮气加速
/// </summary>
public class MyMoto
{
    public GameObject m_Obj = null;             //游戏对象
    public Vector3 m_BirthPos;                  //出生位置
    public float m_nSpeed;                      //速度
    public float m_nDistance = 0;               //已行驶距离
    public int m_nDir = 0;                      //转向 -1左 0直行 1右
    public float m_nNitrogenTime = 0;           //氮气剩余时间

    public MyMoto(Scene scene)
    {
        Client client = Client.m_GetInstance();
        PlayerBase player = client.m_nPlayerBase;
        float[] pos = scene.m_Template.m_nBrith_Pos;
        m_BirthPos = new Vector3(pos[0], pos[1], pos[2]);
        m_Obj = GameObject.Instantiate(Resources.Load("Perfabs/" + player.GetCurrentTemplate().m_strMesh)) as GameObject;
        m_Obj.transform.parent = client.m_MapObj.transform;
        m_Obj.transform.position = m_BirthPos;
        // Levels start at 1, so a level 1 motorcycle reads m_nSpeed[0].
        m_nSpeed = player.GetCurrentTemplate().m_nSpeed[player.m_lMotaItmes[player.m_nCurrentMotoIndex].m_nLevel - 1];
    }

    public void m_Update(float nTime)
    {
        float speed = m_nSpeed;
        if (m_nNitrogenTime > 0)
        {
            // The boost covers the whole frame even when little time is left: with 0.01 s
            // remaining and a 1/30 s frame, the frame is still boosted and the time goes below
            // zero.
            m_nNitrogenTime -= nTime;
            speed += Comm.ADDSPEED_AREAORNITROGEN[0];
        }
        float dis = speed * nTime;
        Transform transform = m_Obj.transform;
        // The sideways step grows with speed (TILT_SPEED * speed * nTime), so a boosted bike
        // drifts farther per frame while turning.
        transform.position += transform.forward * dis + transform.right * (m_nDir * Comm.TILT_SPEED * speed * nTime);
        // Only the forward part is counted, and Scene ends the race when this total reaches the
        // road distance.
        m_nDistance += dis;
        GetRoadLenght.Instance().m_SetFillAnount(dis);
    }
}
