/*
 * Places one AI motorcycle on the track. The constructor reads the model from the road's AI list
 * entry, spawns its prefab under the map, and sets it on a lane path point with a yaw angle from
 * the birth table. It then starts its state machine in Ready. m_Update only forwards time to that
 * state machine.
 */
using UnityEngine;

/// <summary>
/// AI摩托：像卡车一样放在车道路径上，进入 Ready 状态
/// </summary>
public class AiMoto
{
    public int m_nIndex = 0;
    public GameObject m_Obj = null;                 //游戏对象
    public AiMotoState.STATUS m_eStatus;
    public StateMachine<AiMoto> m_StateMachine;
    public AiMotoState.Ready m_StateReady;

    public AiMoto(int nIndex, Scene scene)
    {
        Client client = Client.m_GetInstance();
        m_nIndex = nIndex;
        MotoTemplate template = client.m_MotoTemplateManager.m_GetTemplate(scene.m_Template.m_nAimoto_List[nIndex]);
        m_Obj = GameObject.Instantiate(Resources.Load("Perfabs/" + template.m_strMesh)) as GameObject;
        m_Obj.transform.parent = client.m_MapObj.transform;
        // pos[0] 为路径点索引，pos[1] 为朝向角度
        float[] pos = scene.m_Template.m_nAimoto_Birth_Pos[nIndex];
        // Lanes repeat every four AI motos, so index 4 rides lane 0 again at its own path point.
        m_Obj.transform.position = scene.m_PathList[nIndex % 4][(int)pos[0]];
        m_Obj.transform.localEulerAngles = new Vector3(0, pos[1], 0);

        m_eStatus = AiMotoState.STATUS.NONE;
        m_StateMachine = new StateMachine<AiMoto>(this);
        m_StateReady = new AiMotoState.Ready(this);
        m_StateMachine.ChangeState(m_StateReady);
    }

    public void m_Update(float nTime)
    {
        m_StateMachine.Update(nTime);
    }
}
