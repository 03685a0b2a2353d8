/// <summary>
/// Immutable pair of an index and a distance, both set in the constructor and exposed through
/// read-only properties.
/// </summary>
public class MotoRank
{
    private int m_nIndex;
    private float m_nDistance;

    public MotoRank(int nIndex, float nDistance)
    {
        m_nIndex = nIndex;
        m_nDistance = nDistance;
    }

    public int Index
    {
        get
        {
            return m_nIndex;
        }
    }


    public float Distance
    {
        get
        {
            return m_nDistance;
        }
    }
}
