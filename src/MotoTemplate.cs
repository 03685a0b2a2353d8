/// <summary>
/// Plain data record for one motorbike: names, meshes, diamond price, added speed, and arrays of
/// speed, HP, experience and gold upgrade values.
/// </summary>
public class MotoTemplate
{
    // 玩家属性
    public int m_nId;
    public string m_strName;
    public int m_nType;
    public string m_strUimesh;
    public int m_nDiamond_Price;
    public string m_strMesh;
    public float m_nAdd_Speed;
    public float[] m_nSpeed;
    public int[] m_nHp;
    public int[] m_nExp_Update;
    public int[] m_nGold_Update;
    public string m_strDes;
    public int m_nAimoto;
}
