/*
 * Idle state for a Car. Entry only records IDLE on the owner; nothing runs per frame, so the car
 * is not moved along its path.
 */
using UnityEngine;

namespace CarState
{
    public class Idle : State<Car>
    {
        public Idle(Car owner)
        {
            m_pOwner = owner;
        }

        // 当进入Idle状态时调用
        public override void Enter()
        {
            m_pOwner.m_eStatus = STATUS.IDLE;
        }


        // 每次调用Update时执行
        public override void Execute(float nTime)
        {
        }

        // 当离开Idle状态时调用
        public override void Exit()
        {
        }
    }
}
