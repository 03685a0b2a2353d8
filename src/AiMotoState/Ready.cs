/*
 * Makes an AiMoto shuffle in place while it is in the Ready state. Every 0.15 s it nudges the
 * object forward by a slowly growing step. After four nudges it snaps the object back to where it
 * stood on entry.
 */
using UnityEngine;

namespace AiMotoState
{
    public class Ready : State<AiMoto>
    {
        float m_nSpeed;
        /// <summary>
        /// Position captured in Enter; Execute returns the object here on every fifth interval.
        /// </summary>
        Vector3 m_OldPos = new Vector3();

        public Ready(AiMoto owner)
        {
            m_pOwner = owner;
        }

        // 当进入Ready状态时调用
        public override void Enter()
        {
            m_pOwner.m_eStatus = STATUS.READY;
            m_nTick = 1;
            m_nTime = 0;
            m_nTimeMax = 0.15f;
            m_nFrame = 0;

            m_nSpeed = 0.01f;
            m_OldPos.Set(m_pOwner.m_Obj.transform.position.x, m_pOwner.m_Obj.transform.position.y, m_pOwner.m_Obj.transform.position.z);
        }


        // 每次调用Update时执行
        public override void Execute(float nTime)
        {
            if (m_nTick == 1)
            {
                m_nTime += nTime;
                if (m_nTime > m_nTimeMax)
                {
                    m_nTime = 0;

                    // The steps are 0.011, 0.012, 0.013 and 0.014, so the object drifts 0.05 units
                    // along its forward axis before the reset branch runs on the fifth interval.
                    if (m_nFrame < 4)
                    {
                        m_nSpeed += 0.001f;
                        m_pOwner.m_Obj.transform.position += m_pOwner.m_Obj.transform.forward * m_nSpeed;
                        m_nFrame += 1;
                    }
                    else
                    {
                        // 重回初始位置
                        m_pOwner.m_Obj.transform.position = m_OldPos;
                        m_nFrame = 0;
                        m_nSpeed = 0.01f;
                    }
                }
            }
        }

        // 当离开Ready状态时调用
        public override void Exit()
        {
        }
    }
}
