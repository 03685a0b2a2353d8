/// <summary>
/// Base state for an owner of type entity_type. Subclasses override Enter, Execute with a time
/// value, and Exit. The fields hold owner, tick, time and frame counters.
/// </summary>
public class State<entity_type>
{
    public entity_type m_pOwner;          //拥有者
    public int m_nTick;
    public float m_nTime;       //累计经过时间
    public float m_nTimeMax;    //用来动力传输位移过渡时间
    public float m_nTimeCount;  //总时间
    public int m_nFrame;        //帧频

    public virtual void Enter()
    {

    }

    public virtual void Execute(float nTime)
    {

    }

    public virtual void Exit()
    {

    }
}
