/*
 * Walk state for a Car. It gathers frame time, and whenever at least 0.006 s has built up it
 * passes that total to m_Forward and starts counting again.
 */
using UnityEngine;

namespace CarState
{
    public class Walk : State<Car>
    {
        public Walk(Car owner)
        {
            m_pOwner = owner;
        }

        // 当进入Walk状态时调用
        public override void Enter()
        {
            m_pOwner.m_eStatus = STATUS.WALK;
            m_nTick = 1;
            m_nTime = 0;
            m_nTimeMax = 0.006f;
        }


        // 每次调用Update时执行
        public override void Execute(float nTime)
        {
            if (m_nTick == 1)
            {
                m_nTime += nTime;
                if (m_nTime >= m_nTimeMax)
                {
                    // At the 30 fps set by Client, each frame is about 0.033 s, so the car moves
                    // every frame by the time that elapsed.
                    m_nTimeCount = m_nTime;
                    m_nTime = 0;
                    m_pOwner.m_Forward(m_nTimeCount);
                }
            }
        }

        // 当离开Walk状态时调用
        public override void Exit()
        {
        }
    }
}
