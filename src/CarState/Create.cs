/*
 * Create state for a Car. On entry it aims the car's target rotation at the next waypoint, then it
 * waits one short interval and hands over to Walk on the following tick.
 */
using UnityEngine;

namespace CarState
{
    public class Create : State<Car>
    {
        public Create(Car owner)
        {
            m_pOwner = owner;
        }

        // 当进入Create状态时调用
        public override void Enter()
        {
            m_pOwner.m_eStatus = STATUS.CREATE;
            m_nTick = 1;
            m_nTime = 0;
            m_nTimeMax = 0.01f;

            Vector3 nPosA = m_pOwner.m_Obj.transform.position;
            // The next waypoint wraps to 0 at the end of the list, as in m_Forward.
            Vector3 nPosB = m_pOwner.m_PathList[(m_pOwner.m_nCurrentPos + 1) % m_pOwner.m_PathList.Length];
            m_pOwner.m_TargetQuat = Quaternion.LookRotation(nPosB - nPosA);
        }


        // 每次调用Update时执行
        public override void Execute(float nTime)
        {
            // Tick 1 waits 0.01 s, tick 2 switches to Walk, and -1 leaves Execute doing nothing if
            // it is still called.
            if (m_nTick == 1)
            {
                m_nTime += nTime;
                if (m_nTime >= m_nTimeMax)
                {
                    m_nTime = 0;
                    m_nTick = 2;
                }
            }
            else if (m_nTick == 2)
            {
                m_pOwner.m_ChangeToWalk();
                m_nTick = -1;

            }
        }

        // 当离开Create状态时调用
        public override void Exit()
        {
        }


        /// <summary>
        /// Sends the car straight to Idle instead of Walk.
        /// </summary>
        public void MoveEnd()
        {
            m_pOwner.m_ChangeToIdle();
        }
    }
}
