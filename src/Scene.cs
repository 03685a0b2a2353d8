/*
 * Runs one race. m_Create loads the level's map prefab and lane paths, then builds the player
 * motorcycle, one Car per road car entry and one AiMoto per AI entry, and sets up the road-length
 * bar. m_Update advances all of these, recomputes the player's rank, and calls m_End once the
 * player has driven the road distance. m_End writes the results to the level and player and opens
 * the map window. m_Release destroys the map.
 */
using System.Collections.Generic;
using Common;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// 比赛场景：地图、四条车道路径、玩家摩托、卡车与AI摩托
/// </summary>
public class Scene
{
    public LevelItem m_Level = null;                        //关卡信息
    public RoadTemplate m_Template = null;                  //道路静态配置
    public Vector3[][] m_PathList;                          //车道路径表
    public MyMoto m_MyMoto = null;                          //玩家摩托
    public List<Car> m_CarList = new List<Car>();           //卡车
    public List<Car> m_BreachCarList = new List<Car>();     //可击毁卡车
    public List<AiMoto> m_AiMotoList = new List<AiMoto>();  //AI摩托
    public int m_nAddSpeedCount = 0;                        //加速卡车数
    public int m_nRank = 0;                                 //名次
    public int m_nKill_Num = 0;                             //击杀数
    public bool m_bKOJustOnce = false;                      //击杀复活只弹一次
    public float m_nTime = 0;                               //比赛时间

    public void m_Create(LevelItem level)
    {
        Client client = Client.m_GetInstance();
        m_Level = level;
        m_Template = level.m_nTemplate;
        client.m_MapObj = GameObject.Instantiate(Resources.Load("Maps/" + level.m_GetMapId())) as GameObject;
        client.m_MapObj.transform.parent = client.m_SceneRoot.transform;

        TextAsset path = Resources.Load("Path/" + level.m_GetLanePathId()) as TextAsset;
        // The file is an array of lanes, each an array of [x, y, z] points: [[[0,0,0],[0,0,10]]]
        // gives lane 0 with two points. AiMoto reads lane index % 4, so n AI motos need min(n, 4)
        // lanes.
        float[][][] lanes = JsonConvert.DeserializeObject<float[][][]>(path.text);
        m_PathList = new Vector3[lanes.Length][];
        for (int i = 0; i < lanes.Length; i++)
        {
            m_PathList[i] = new Vector3[lanes[i].Length];
            for (int j = 0; j < lanes[i].Length; j++)
            {
                m_PathList[i][j] = new Vector3(lanes[i][j][0], lanes[i][j][1], lanes[i][j][2]);
            }
        }

        // The map must exist before this, because MyMoto and AiMoto parent their objects under
        // client.m_MapObj.
        m_MyMoto = new MyMoto(this);
        for (int i = 0; i < m_Template.m_nCar_List.Length; i++)
        {
            Car car = new Car(i, this);
            car.m_Create();
            m_CarList.Add(car);
        }
        for (int i = 0; i < m_Template.m_nAimoto_List.Length; i++)
        {
            m_AiMotoList.Add(new AiMoto(i, this));
        }

        GetRoadLenght.Instance().m_Init("Road");
        GetRoadLenght.Instance().m_Init(m_Template);
        Vector3 birth = m_MyMoto.m_BirthPos;
        // The bar runs straight along world forward from the birth point for the road distance,
        // whatever shape the lanes have.
        GetRoadLenght.Instance().m_SetStartAndEndRoad(new Vector3[] { birth, birth + Vector3.forward * m_Template.m_nDistance }, m_MyMoto);
    }

    public void m_Update(float nTime)
    {
        m_nTime += nTime;
        m_MyMoto.m_Update(nTime);
        foreach (Car car in m_CarList)
        {
            car.Update(nTime);
        }
        // 名次按到玩家出生点的距离排序，0 为玩家
        MotoRank[] ranks = new MotoRank[m_AiMotoList.Count + 1];
        // Straight-line distance from the player's birth point, not distance along a path, so a
        // moto drifting sideways also counts as ahead.
        ranks[0] = new MotoRank(0, Vector3.Distance(m_MyMoto.m_Obj.transform.position, m_MyMoto.m_BirthPos));
        for (int i = 0; i < m_AiMotoList.Count; i++)
        {
            m_AiMotoList[i].m_Update(nTime);
            ranks[i + 1] = new MotoRank(i + 1, Vector3.Distance(m_AiMotoList[i].m_Obj.transform.position, m_MyMoto.m_BirthPos));
        }
        ranks.OrderDescding(r => r.Distance);
        // With ranks ordered farthest first, FindIndex turns the player's slot into a 1-based
        // rank. For example, AI at 120, player at 100 and AI at 80 give rank 2.
        m_nRank = System.Array.FindIndex(ranks, r => r.Index == 0) + 1;

        // The race ends on MyMoto's forward distance, not on the distances used for ranking.
        if (m_MyMoto.m_nDistance >= m_Template.m_nDistance)
        {
            m_End();
        }
    }

    // 比赛结束：记录成绩，胜利解锁下一关，奖励经验和金币
    void m_End()
    {
        Client client = Client.m_GetInstance();
        PlayerBase player = client.m_nPlayerBase;
        m_Level.m_nFinishFlag = 1;
        m_Level.m_nRanking = m_nRank;
        // Race time is truncated to whole seconds: 42.9 becomes 42.
        m_Level.m_nTime = (int)m_nTime;
        if (m_Level.m_IsWin())
        {
            player.IsOpenNextLevel();
        }
        player.SaveMapLevel();
        player.SetMoteLevel(m_Template.m_nExp);
        player.m_UseGold(m_Template.m_nAwardgold);
        player.SaveCurrency();
        client.ShowMapWindow();
    }

    public void m_Release()
    {
        // Destroying the map also removes the motorcycles placed under it.
        GameObject.Destroy(Client.m_GetInstance().m_MapObj);
        Client.m_GetInstance().m_MapObj = null;
    }
}
