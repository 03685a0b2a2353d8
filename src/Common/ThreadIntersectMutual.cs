/*
 * Queues actions from any thread and runs them on Unity's main thread once their due time has
 * passed. ExecuteOnMainThread appends an action under a lock on the shared list, with a due time
 * of now plus the delay in seconds. Update walks the list from the end under the same lock, then
 * invokes and removes each item that is due. Init creates the list, so it must run before either
 * method is used.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Common
{
    /// <summary>
    /// 多线程交互
    /// </summary>
    public class ThreadIntersectMutual : MonoSingleton<ThreadIntersectMutual>
    {
        #region 数据成员
        
        /// <summary>
        /// 小结构列队
        /// </summary>
        private List<PropItem> list;

        private class PropItem
        {
            /// <summary>  
            /// 执行的函数  
            /// </summary>  
            public Action Handle { get; set; }

            /// <summary>
            /// 延迟的时间
            /// </summary>
            public DateTime DueTime { get; set; }
        }

        #endregion

        #region 生命周期

        protected override void Init()
        {
            base.Init();
            list = new List<PropItem>();
        }

        void Update()
        {
            //循环脏函数（已经到执行时间的），执行并且在队列中移除它  
            for (int i = list.Count - 1; i >= 0; i--)
            {
                lock (list)
                {
                    if (list[i].DueTime <= System.DateTime.Now)
                    {
                        list[i].Handle();
                        list.RemoveAt(i);
                    }
                }
            }
        }

        #endregion

        #region 公共函数

        /// <summary>
        /// 异步转同步方法
        /// </summary>
        /// <param name="handle">需要转同步的函数</param>
        /// <param name="delay">延时</param>
        public void ExecuteOnMainThread(Action handle,float delay=0)
        {
            lock (list)
            {
                // With the default delay of 0 the item is due at once and runs on the next Update.
                PropItem p = new PropItem() 
                { 
                    Handle = handle, 
                    DueTime = System.DateTime.Now.AddSeconds(delay) 
                };
                list.Add(p);
            }         
        } 
        #endregion
    }
}
