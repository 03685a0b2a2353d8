/*
 * Neutral state for a Car. Entry only records NONE, the same status a new car starts with, and no
 * per-frame or exit work is done.
 */
using UnityEngine;

namespace CarState
{
    public class None : State<Car>
    {
        public None(Car owner)
        {
            m_pOwner = owner;
        }

        // 当进入None状态时调用
        public override void Enter()
        {
            m_pOwner.m_eStatus = STATUS.NONE;
        }


        // 每次调用Update时执行
        public override void Execute(float nTime)
        {
        }

        // 当离开None状态时调用
        public override void Exit()
        {
        }
    }
}
