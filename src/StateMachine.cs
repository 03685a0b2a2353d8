/// <summary>
/// 状态机：切换状态时先退出旧状态再进入新状态，Update 执行当前状态
/// </summary>
public class StateMachine<entity_type>
{
    public entity_type m_pOwner;                      //拥有者
    public State<entity_type> m_pCurrentState;        //当前状态

    public StateMachine(entity_type owner)
    {
        m_pOwner = owner;
    }

    /// <summary>
    /// Exit of the old state always runs before Enter of the new one, so passing the current state
    /// exits and re-enters it. A null new state throws at Enter.
    /// </summary>
    public void ChangeState(State<entity_type> pNewState)
    {
        if (m_pCurrentState != null)
        {
            m_pCurrentState.Exit();
        }
        m_pCurrentState = pNewState;
        m_pCurrentState.Enter();
    }

    public void Update(float nTime)
    {
        // Nothing runs before the first ChangeState.
        if (m_pCurrentState != null)
        {
            m_pCurrentState.Execute(nTime);
        }
    }
}
