/*
 * A road vehicle driven by its own state machine. The constructor wires up the Client singleton,
 * the scene and one instance of each CarState. m_Create then picks the model and path from the
 * road and item templates, spawns the object and enters Create. Each frame Update eases
 * m_nCurrentSpeed toward m_nSpeed and runs the machine; Walk calls m_Forward to follow the
 * waypoints, while Eject leads to Death, which releases the object. Each state's Enter writes
 * m_eStatus, which Update and the change methods read.
 */
using System;
using UnityEngine;

// 卡车类
public class Car
{
    /**
     * 7个状态类
     */
    public int m_nIndex = 0;
    /// <summary>
    /// Client singleton fetched once in the constructor; the scene window and item manager are read
    /// through it.
    /// </summary>
    Client m_Client = null;
    public SceneWin m_Win = null;
    public Scene m_Scene = null;
    public CarState.STATUS m_eStatus;
    public string m_strName;
    /// <summary>
    /// Each state object is created once in the constructor and reused, and the m_ChangeTo methods
    /// hand them to this machine.
    /// </summary>
    public StateMachine<Car> m_StateMachine;
    public CarState.None m_StateNone;
    public CarState.Create m_StateCreate;
    public CarState.Idle m_StateIdle;
    public CarState.Walk m_StateWalk;
    public CarState.Stop m_StateStop;
    public CarState.Death m_StateDeath;
    public CarState.Eject m_StateEject;
    public GameObject m_Obj = null;         // 游戏对象

    /// <summary>
    /// Target speed; Update moves m_nCurrentSpeed toward it at 1 unit per second.
    /// </summary>
    public float m_nSpeed = 10.0f;
    public float m_nCurrentSpeed = 0;           // 当前速度
    public Vector3[] m_PathList;                // 路径表
    /// <summary>
    /// Index into m_PathList; m_Forward moves it one step per waypoint passed and wraps it at both
    /// ends.
    /// </summary>
    public int m_nCurrentPos;                   // 当前点所在路径表位置
    public Quaternion m_TargetQuat;             // 方向

    /**
     * 道路相关
     */
    public ItemTemplate m_Template = null;      // 卡车静态配置
    public int m_nRoadDir;                      // 行驶方向（顺逆）
    RoadTemplate m_RoadTemplate = null;         // 道路静态配置

    /**
     * 其它
     */
    public int m_nSpeedFlag;                    // 速度修改标志，-1. 减速   1. 加速    0. 无变化
    public float m_nSlow = 1.0f;                // 减慢
    public Projectile m_Projectile;             // 自毁组件
    public float m_nHeight = 0;                 // 卡车高度
    public RaycastHit m_Hit;                    // 射线
    Vector3 collectPos = new Vector3();         // 射线起点

    public Car(int nIndex, Scene scene)
    {
        m_nIndex = nIndex;
        m_Scene = scene;
        m_Client = Client.m_GetInstance();
        m_Win = m_Client.m_SceneWin;
        m_eStatus = CarState.STATUS.NONE;

        m_StateMachine = new StateMachine<Car>(this);
        m_StateNone = new CarState.None(this);
        m_StateCreate = new CarState.Create(this);
        m_StateIdle = new CarState.Idle(this);
        m_StateWalk = new CarState.Walk(this);
        m_StateStop = new CarState.Stop(this);
        m_StateDeath = new CarState.Death(this);
        m_StateEject = new CarState.Eject(this);

        m_RoadTemplate = m_Scene.m_Template;
    }

    public override string ToString()
    {
        return String.Format(" 卡车 name = {0}, state = {1}", m_strName, m_eStatus);
    }


    /// <summary>
    /// Skipped while in CREATE. Example: with target 10, current 9.98 and nTime 0.033, current
    /// becomes 10.013 and is clamped to 10. If the flag was 1, the scene's m_nAddSpeedCount is
    /// decremented once, and the flag returns to 0. Slowing down mirrors this at the same rate
    /// without touching the counter.
    /// </summary>
    public void Update(float nTime)
    {
        if (m_eStatus != CarState.STATUS.CREATE)
        {
            if (m_nCurrentSpeed < m_nSpeed)
            {
                m_nCurrentSpeed += 1f * nTime;

                if (m_nCurrentSpeed > m_nSpeed)
                {
                    m_nCurrentSpeed = m_nSpeed;
                    if (m_nSpeedFlag == 1)
                    {
                        m_Scene.m_nAddSpeedCount -= 1;
                    }
                    m_nSpeedFlag = 0;
                }
            }
            else if (m_nCurrentSpeed > m_nSpeed)
            {
                m_nCurrentSpeed -= 1f * nTime;

                if (m_nCurrentSpeed < m_nSpeed)
                {
                    m_nCurrentSpeed = m_nSpeed;
                    m_nSpeedFlag = 0;
                }
            }
            else
            {
                m_nSpeedFlag = 0;
            }
        }

        // The state machine runs every frame whatever the speed branch did, so Walk moves with the
        // speed just updated.
        m_StateMachine.Update(nTime);
    }

    // 赋值加速/降低速度(1 加速, 2不变, -1 降速)
    public void m_SpeedFlag(int n)
    {
        // A request is ignored while a previous change is still ramping, because Update clears the
        // flag only once the current speed reaches the target.
        if (m_nSpeedFlag == 0)
        {
            if (n == 1)
            {
                m_nSpeedFlag = 1;
                // Both values are random offsets above this car's base road speed, so Update eases
                // current toward target from a raised start; with base 5, current might be 12 and
                // target 10.
                m_nSpeed = UnityEngine.Random.Range(4f, 8f) + m_RoadTemplate.m_nCar_Speed[m_nIndex];
                m_nCurrentSpeed = UnityEngine.Random.Range(4f, 9f) + m_RoadTemplate.m_nCar_Speed[m_nIndex];
            }
            else if (n == -1)
            {
                m_nSpeedFlag = -1;
                m_nSpeed = 15;
            }
            else if (n == 2)
            {
                // Restores the road's base speed without setting a flag.
                m_nSpeed = m_RoadTemplate.m_nCar_Speed[m_nIndex];
            }
        }
    }

    /// <summary>
    /// Order matters: the template, path and object must exist before m_ChangeToCreate, because
    /// Create's Enter reads m_Obj and m_PathList.
    /// </summary>
    public bool m_Create()
    {
        int nID = m_RoadTemplate.m_nCar_List[m_nIndex];
        m_Template = m_Client.m_ItemManager.m_GetTemplate(nID);
        // Cars share four paths by index, so car 5 uses path 1.
        m_PathList = m_Win.m_Scene.m_PathList[m_nIndex % 4];
        m_nRoadDir = m_RoadTemplate.m_nDir;
        if (m_nRoadDir == 1)
        {
            m_nCurrentPos = 1;
        }
        else if (m_nRoadDir == -1)
        {
            m_nCurrentPos = ((m_PathList.Length) - 1);
        }
        GameObject prefabCar = Resources.Load("Perfabs/" + m_Template.m_strMesh) as GameObject;
        m_Obj = GameObject.Instantiate(prefabCar) as GameObject;
        // Index 3 gives the object the name "10003".
        m_Obj.name = (10000 + m_nIndex).ToString();
        m_Obj.transform.parent = m_Client.m_MapObj.transform;
        m_Projectile = m_Obj.AddComponent<Projectile>();

        // Copies the speed held before the road value below replaces it (10 on a fresh car), so
        // Update ramps from there toward the road speed.
        m_nCurrentSpeed = m_nSpeed;

        // 卡车出生位置设置
        float[] pos = m_RoadTemplate.m_nCar_Birth_Pos[m_nIndex];
        try
        {
            // Overrides the direction-based start index set above. If either array index is out of
            // range, the error is logged and the rest of this block is skipped.
            m_nCurrentPos = (int)(pos[0]);
            m_Obj.transform.position = m_PathList[m_nCurrentPos];
            m_Obj.transform.localEulerAngles = new Vector3(0, pos[1], 0);
        }
        catch (System.IndexOutOfRangeException e)
        {
            UnityEngine.Debug.LogError("错误的卡车出生位置: index = " + m_nIndex + ",error=" + e.Message);
        }

        // 对方卡车行驶速度
        try
        {
            m_nSpeed = m_RoadTemplate.m_nCar_Speed[m_nIndex];
        }
        catch (System.IndexOutOfRangeException e)
        {
            UnityEngine.Debug.LogError("错误卡车速度： index = " + m_nIndex + ",error=" + e.Message);
            // When the road lists no speed for this index, a random speed between 9 and 13 is
            // used.
            m_nSpeed = UnityEngine.Random.Range(9f, 13f);
        }

        // Cars whose template has m_nBreach 1 are also registered in the scene's breach list.
        if (m_Template.m_nBreach == 1)
            m_Scene.m_BreachCarList.Add(this);
        m_ChangeToCreate();
        return true;
    }

    public void m_Release()
    {
        GameObject.Destroy(m_Obj);
        m_Obj = null;
    }

    public void m_Ground()
    {
        // 地面碰撞检测
        collectPos.Set(m_Obj.transform.position.x, m_Obj.transform.position.y + 16, m_Obj.transform.position.z);
        // Casts a ray 100 units down from 16 units above the car; 1 << 8 is the mask bit for layer
        // 8, so only that layer is hit.
        if (Physics.Raycast(collectPos, Vector3.down, out m_Hit, 100, 1 << 8))
        {
            // Example: a hit at y 2.0 gives a height of 1.27.
            m_nHeight = m_Hit.point.y - 0.73f;
        }
        else
        {
            // -10 marks that no ground was found.
            m_nHeight = -10;
            UnityEngine.Debug.LogError("无地面");
        }
    }

    /// <summary>
    /// Moves the car along its path by nTimeCount × current speed × m_nSlow. If the next waypoint
    /// is nearer than that step, the index advances, the target rotation is aimed along the
    /// segment, and the loop tries again; at most two waypoints can be passed this way in one call.
    /// Otherwise the car turns toward m_TargetQuat, moves the full step along the segment and
    /// returns.
    /// </summary>
    public void m_Forward(float nTimeCount)
    {
        // 卡车沿着路点运动
        for (int i = 0; i < 2; i++)
        {
            Vector3 nPosA = m_Obj.transform.position;
            // The look-ahead always reads index + 1, wrapping to 0 at the end of the list,
            // whatever the road direction; the index itself is left as it is.
            Vector3 nPosB = m_PathList[(m_nCurrentPos + 1) % m_PathList.Length];

            // 求点A到点B的单位向量
            Vector3 nVector = nPosB - nPosA;
            float dis = nVector.magnitude;
            float dis2 = nTimeCount * m_nCurrentSpeed * m_nSlow;
            // dis == 0 covers standing exactly on the waypoint, which would otherwise divide by
            // zero in the move below.
            if (dis < dis2 || dis == 0)
            {
                if (m_nRoadDir == 1)
                {
                    m_nCurrentPos += 1;
                    if (m_nCurrentPos >= m_PathList.Length)
                    {
                        m_nCurrentPos = 0;
                    }
                }
                else if (m_nRoadDir == -1)
                {
                    m_nCurrentPos -= 1;
                    if (m_nCurrentPos <= -1)
                    {
                        m_nCurrentPos = (m_PathList.Length - 1);
                    }
                }
                // 方向改变
                if (nVector != Vector3.zero)
                    m_TargetQuat = Quaternion.LookRotation(nVector);
            }
            else
            {
                m_Obj.transform.rotation = Quaternion.Lerp(m_Obj.transform.rotation, m_TargetQuat, nTimeCount * 36.6f);
                // Example: a step of 0.5 toward a waypoint 4 units away moves the car 0.5 units
                // along the unit direction.
                m_Obj.transform.position = nPosA + ((nVector / dis) * dis2);
                return;

            }
        }
    }

    /**
     * 切换状态函数
     */
    public bool m_ChangeToNone()
    {
        m_StateMachine.ChangeState(m_StateNone);
        return true;
    }

    public bool m_ChangeToCreate()
    {
        m_StateMachine.ChangeState(m_StateCreate);
        return true;
    }

    public void m_ChangeToIdle()
    {
        m_StateMachine.ChangeState(m_StateIdle);
    }

    public void m_ChangeToStop()
    {
        // Stop, Death and Eject check m_eStatus so that a repeated request does not hand the same
        // state to the machine again; only Stop logs such a request.
        if (m_eStatus != CarState.STATUS.STOP)
        {
            m_StateMachine.ChangeState(m_StateStop);
        }
        else
        {
            UnityEngine.Debug.LogError("Car已经是停止状态");
        }
    }

    public void m_ChangeToWalk()
    {
        m_StateMachine.ChangeState(m_StateWalk);
    }

    public void m_ChangeToDeath()
    {
        if (m_eStatus != CarState.STATUS.DEATH)
        {
            m_StateMachine.ChangeState(m_StateDeath);
        }
    }

    public void m_ChangeToEject()
    {
        if (m_eStatus != CarState.STATUS.EJECT)
        {
            m_StateMachine.ChangeState(m_StateEject);
        }
    }
}
