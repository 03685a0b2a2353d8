/*
 * Measures a course made of road pieces and drives a UI fill bar as the player covers it.
 * m_Init(path) must run first to find the road parent. m_SetStartAndEndRoad then raycasts down
 * onto layer 8 to get the start and end piece numbers from object names, sums the z lengths of the
 * pieces in that range, and resets the PathLenght bar. m_SetFillAnount adds each step's distance
 * as a fraction of that total. The first time the bar reaches 0.7, it may pause the scene and open
 * the revive window, depending on the level type.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 获取路径长度
/// </summary>
public class GetRoadLenght
{
    /// <summary>
    /// Holds a piece's renderer bounds: x as width and z as hight.
    /// </summary>
    public struct Info
    {
        public float width;
        public float hight;
        public Info(float w,float h)
        {
            this.width = w;
            this.hight = h;
        }
    }
    /// <summary>
    /// Points to m_IsLenghtAnd or m_IsLenghtOr, depending on whether the piece range wraps past the
    /// highest number.
    /// </summary>
    private delegate bool RegistFunction(int index);              //初始化委托判断是否该节点
    int bengin;                                                   //开始路面索引
    int end;                                                      //结束路面索引
    List<Info> lenght;                                            //道路信息
    float totalLenght;                                           //总路程
    RegistFunction Regist;                                      //委托函数
    GameObject parentRoad;                                      //路面父节点
    UISprite sprite;                                            //ui显示条
    static GetRoadLenght getRoadLenght;                         //该类实例
    bool IsShow;
    private GetRoadLenght() 
    {
        lenght = new List<Info>();
    }
    /// <summary> 
    /// 获得类实例    
    /// /// </summary>   
    /// <returns>GetRoadLenght</returns>  
    public static GetRoadLenght Instance() 
    { 
        if (getRoadLenght == null) 
        {
            getRoadLenght = new GetRoadLenght();
        } 
        return getRoadLenght;
    }
    /// <summary> 
    /// 初始化数据    
    /// /// </summary>   
    /// <param name="path">路面父路径</param>  
    public void m_Init(string path)
    {
        parentRoad = null;
        parentRoad = GameObject.Find(path);
    }
    /// <summary> 
    /// 初始化 ui显示条   
    /// /// </summary>   
    /// <param name="data">关卡模板</param>  
    public void m_Init(RoadTemplate data)
    {
        // Sets IsShow back to false, which re-arms the one-time 0.7 check in m_SetFillAnount.
        this.totalLenght = data.m_nDistance; 
        this.sprite = GameObject.Find("SceneWin/BattleWin/DistanceBar/Distance").GetComponent<UISprite>();
        this.sprite.fillAmount = 0;
        IsShow = false;
    }
    /// <summary> 
    /// 初始化路径和计算路面总长度  
    /// /// </summary>   
    /// <param name="vectors">开始结束位置</param>  
    /// <param name="moto">摩托车</param>  
    public void m_SetStartAndEndRoad(Vector3[] vectors, MyMoto moto)
    {
        RaycastHit hit;
        float beginOffset = 0; float endOffset = 0;
        // The mask 1<<8 limits the hit to layer 8 within 100 units below the point. The hit
        // object's name must parse as an int, or int.Parse throws.
        if (Physics.Raycast(vectors[0], Vector3.down, out hit, 100f,1<<8))
        {
            bengin = int.Parse(hit.collider.gameObject.name);
            Debug.DrawRay(hit.collider.gameObject.transform.position, moto.m_Obj.transform.position, Color.green);
            beginOffset = Vector3.Distance(hit.collider.gameObject.transform.position, moto.m_Obj.transform.position);
            beginOffset -= hit.collider.renderer.bounds.size.z / 2;
            Debug.Log("误差" + beginOffset);
        }
        if (Physics.Raycast(vectors[vectors.Length - 1], Vector3.down, out hit, 100f, 1 << 8))
        {
            // One is subtracted, so the piece under the last point is left out. A hit on "12"
            // gives end 11.
            end = int.Parse(hit.collider.gameObject.name) - 1;
            endOffset = Vector3.Distance(hit.collider.gameObject.transform.position, vectors[vectors.Length - 1]);
            endOffset = hit.collider.renderer.bounds.size.z / 2 + endOffset;
            Debug.Log("误差" + endOffset);
        }
        lenght.Clear(); //清空路面长度数组
        totalLenght = 0;//清空总长度
        sprite = null;
        // If a raycast misses, bengin or end keeps its value from an earlier call. When bengin is
        // greater than end, the course wraps. For example, bengin 18 and end 3 accept pieces 18
        // and up plus 0 to 3, while bengin 2 and end 11 accept only 2 to 11.
        if (bengin > end)
            Regist = new RegistFunction(m_IsLenghtOr); //注册函数大于开始结束
        else
            Regist = new RegistFunction(m_IsLenghtAnd);//注册函数小于开始结束
        // Every child renderer's object name must parse as an int. Only the z size of each
        // accepted piece adds to the total.
        Renderer[] roads = parentRoad.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < roads.Length; i++)
        {
            int index = int.Parse(roads[i].gameObject.name);               //获得节点索引
            if (Regist(index))                                             //委托判断是否符合条件
            {
                lenght.Add(new Info(roads[i].bounds.size.x, roads[i].bounds.size.z));//路面长度添加
                totalLenght += roads[i].bounds.size.z;                                         //总路程增加
            }
        }
        // This replaces the DistanceBar sprite set by m_Init(RoadTemplate), so later fills go to
        // the PathLenght bar.
        sprite = GameObject.Find("SceneWin/BattleWin/PathLenghtBar/PathLenght").GetComponent<UISprite>();
        sprite.fillAmount = 0;
        Debug.Log("开始" + bengin + "结束" + end);
        Debug.Log("总路程" + totalLenght);
    }
    /// <summary> 
    /// 设置显示条   
    /// /// </summary>   
    /// <param name="speed">本次前进的距离</param>
    public void m_SetFillAnount(float speed)
    {
        // Each call adds distance over total. For example, a step of 5 on a total of 500 adds
        // 0.01.
        sprite.fillAmount += speed / totalLenght;
        // IsShow lets this block run once until m_Init(RoadTemplate) clears it;
        // m_SetStartAndEndRoad does not reset it.
        if (sprite.fillAmount >= 0.7f&&!IsShow)
        {
            IsShow = true;
            // Level type 1 opens revive window 1 when the rank is 3 or above. Type 2 opens window
            // 2 when kills are below m_nKill_Num[2] and it has not yet been shown. Both also need
            // GetPopupOrder() to be 1, and both set m_bIsPase first.
            if (Client.m_GetInstance().m_SceneWin.m_Scene.m_Template.m_nType == 1)
            {
                if (Client.m_GetInstance().m_SceneWin.m_Scene.m_nRank >= 3 && Client.m_GetInstance().m_RunSdk.GetPopupOrder() == 1)
                {
                    Client.m_GetInstance().m_SceneWin.m_bIsPase = true;
                    Client.m_GetInstance().m_ReviveWin.m_Init(1);
                }
            }
            else if (Client.m_GetInstance().m_SceneWin.m_Scene.m_Template.m_nType == 2)
            {
                if (Client.m_GetInstance().m_SceneWin.m_Scene.m_nKill_Num < Client.m_GetInstance().m_SceneWin.m_Scene.m_Template.m_nKill_Num[2] && !Client.m_GetInstance().m_SceneWin.m_Scene.m_bKOJustOnce && Client.m_GetInstance().m_RunSdk.GetPopupOrder() == 1)
                {
                    Client.m_GetInstance().m_SceneWin.m_bIsPase = true;
                    Client.m_GetInstance().m_ReviveWin.m_Init(2);
                    // Setting this flag keeps the type 2 window to a single appearance while the
                    // flag stays set.
                    Client.m_GetInstance().m_SceneWin.m_Scene.m_bKOJustOnce = true;
                }
            }
        }
    }
    /// <summary>
    /// 判断开始小于结束的委托
    /// </summary>
    bool m_IsLenghtAnd(int index)
    {
        // Used when bengin <= end and accepts the inclusive range bengin to end.
        return index >= bengin && index <= end;
    }
    /// <summary>
    /// 判断开始大于结束的委托
    /// </summary>
    bool m_IsLenghtOr(int index)
    { 
        // Used when the range wraps and accepts numbers at or above bengin, or at or below end.
        return index >= bengin || index <= end;
    }
}
