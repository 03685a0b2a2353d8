/*
 * Stop state for a Car. Entry records STOP, writes the car's description to the error log and
 * pauses any iTween running on its object; no per-frame work follows.
 */
using UnityEngine;

namespace CarState
{
    public class Stop : State<Car>
    {
        public Stop(Car owner)
        {
            m_pOwner = owner;
        }

        // 当进入Stop状态时调用
        public override void Enter()
        {
            m_pOwner.m_eStatus = STATUS.STOP;
            UnityEngine.Debug.LogError("进入: " + m_pOwner.ToString());
            m_nTick = 1;
            m_nTime = 0;
            m_nTimeMax = 0f;
            iTween.Pause(m_pOwner.m_Obj);
        }

        // 每次调用Update时执行
        public override void Execute(float nTime)
        {
        }

        // 当离开Stop状态时调用
        public override void Exit()
        {
        }
    }
}
