/*
 * Death state for a Car. Entering records DEATH, hides the car's object and destroys it through
 * m_Release; the per-frame hook does nothing, so the car stays inert.
 */
using UnityEngine;

namespace CarState
{
    public class Death : State<Car>
    {
        public Death(Car owner)
        {
            m_pOwner = owner;
        }

        // 当进入Death状态时调用
        public override void Enter()
        {
            m_pOwner.m_eStatus = STATUS.DEATH;

            m_nTick = 1;
            m_nTime = 0;
            m_nTimeMax = 2f;

            // 清理模型
            if (m_pOwner.m_Obj != null)
            {
                m_pOwner.m_Obj.SetActive(false);
                m_pOwner.m_Release();
            }
        }


        // 每次调用Update时执行
        public override void Execute(float nTime)
        {
        }

        // 当离开Death状态时调用
        public override void Exit()
        {
        }
    }
}
