/*
 * Eject state for a Car. Entering records EJECT and starts the Projectile's ejection on the car;
 * after about three seconds the car is moved to Death.
 */
using UnityEngine;

namespace CarState
{
    public class Eject : State<Car>
    {
        public Eject(Car owner)
        {
            m_pOwner = owner;
        }

        public override void Enter()
        {
            m_pOwner.m_eStatus = STATUS.EJECT;
            m_nTick = 1;
            m_nTime = 0;
            m_nTimeMax = 2f;

            m_pOwner.m_Projectile.m_EjectCar();
        }


        public override void Execute(float nTime)
        {
            if (m_nTick == 1)
            {
                // Two phases: a 2 s wait at tick 1, then a 1 s wait at tick 2, so Death arrives
                // about 3 s after entry; tick -1 then stops all work.
                m_nTime += nTime;
                if (m_nTime >= m_nTimeMax)
                {
                    m_nTime = 0;
                    m_nTick = 2;
                    m_nTimeMax = 1.0f;
                }
            }
            else if (m_nTick == 2)
            {
                m_nTime += nTime;
                if (m_nTime > m_nTimeMax)
                {
                    m_nTime = 0;
                    m_pOwner.m_ChangeToDeath();
                    m_nTick = -1;
                }
            }
        }

        // 当离开Eject状态时调用
        public override void Exit()
        {
        }
    }
}
