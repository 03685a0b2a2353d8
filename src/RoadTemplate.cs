/// <summary>
/// Plain data record for one road or level: layout, time limits, laps, win conditions and rewards,
/// and spawn lists for AI bikes, cars and a third group. It also holds map, skybox and lighting
/// settings, experience, distance and gold amounts. It has no behavior, and every field is public.
/// </summary>
public class RoadTemplate
{
    public int m_nId;
    public string m_strName;
    public int m_nDir;
    public string m_strIcon;
    public float[] m_nBrith_Pos;
    public int[][] m_nItem_List;
    public float[][] m_nParameter_List;
    public int m_nType;
    public int[] m_nLimit_Time;
    public int m_nCircle_Count;
    public string[] m_strTask_Des;
    public int[][] m_nWin_Conditions;
    public int[][] m_nWin_Reward;
    public int[] m_nKill_Num;
    public int m_nOpen_Star;
    public int m_nReward_Star;
    /// <summary>
    /// Each spawn group keeps its list, birth positions and speeds in separate arrays. Nothing here
    /// checks that their lengths match.
    /// </summary>
    public int[] m_nAimoto_List;
    public float[][] m_nAimoto_Birth_Pos;
    public float[] m_nAimoto_Speed;
    public int[] m_nCar_List;
    public float[][] m_nCar_Birth_Pos;
    public float[] m_nCar_Speed;
    public int[] m_nAimotodeath_List;
    public float[][] m_nAimotodeath_Birth_Pos;
    public float[] m_nAimotodeath_Speed;
    public int[] m_nAimotodeath_Weapon;
    public int[] m_nAimotodeath_Hp;
    public int[] m_nAimotodeath_Attack;
    public int m_nMapid;
    public int m_nItempathid;
    public int m_nLanepathid;
    public string m_strMapskybox;
    public float[] m_nAmbientlightcolor;
    public float[] m_nDirectionallightcolor;
    public float[] m_nDirectionallightrotation;
    public int m_nExp;
    public float m_nDistance;
    public int m_nAwardgold;
    public int m_nUnlockgold;
    public string[] m_strDrama;
    
}
