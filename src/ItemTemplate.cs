/// <summary>
/// Data record for one item; unset fields stay zero or null.
/// </summary>
public class ItemTemplate
{
    // 玩家属性
    public int m_nId;
    public string m_strName;//名称
    public int m_nType;//类型
    public int m_nBreach;
    public string m_strMesh;//模型
    public string m_strUimesh;//UI模型
    public string m_strShow_Effect;
    public int m_nHp;//HP
    public int m_nRelive;//复活
    public float[] m_nCollider_Size;//碰撞体积
    public int m_nPrice;//价格
}
