/// <summary>
/// Plain data record for one gift entry: ids, name, icons, logo, prices, jagged content table,
/// frame and descriptions.
/// </summary>
public class GiftTemplate
{
    public int m_nId;
    public string m_strName;
    public int m_nSdk_Id;
    public string m_strIcon;
    public string m_strIcon_Shop;
    public string m_strLogo;
    public float[] m_nPrice;
    public int[][] m_nContent;
    public int m_nFrame;
    public string m_strDes_Flag;
    public string m_strDes;
}
