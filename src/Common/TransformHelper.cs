/*
 * Transform extension methods. FindChildByName does a recursive search for a descendant by name.
 * LookAtDirection eases the rotation a step per frame toward a direction. LookAtPosition turns a
 * target point into a direction and hands it to LookAtDirection.
 */
using UnityEngine;


namespace Common
{
    /// <summary>
    /// Transform工具类
    /// 附加方法的命名和原有方法尽量类似，体现从属关系
    /// </summary>
    public static class TransformHelper
    {
        /// <summary>
        /// 遍历寻找子节点函数（通过物体名字）
        /// </summary>
        /// <param name="currentTF">当前物体trans</param>
        /// <param name="childName">需要寻找的物体名称</param>
        public static Transform FindChildByName(this Transform currentTF, string childName)
        {
            // Direct children are checked first. After that, each child's subtree is searched
            // depth-first in child order, and the first match found is returned.
            Transform findTF = currentTF.Find(childName);
            if (findTF != null)
            {
                return findTF;
            }
            else
            {
                for (int i = 0; i < currentTF.childCount; i++)
                {
                    findTF = FindChildByName(currentTF.GetChild(i), childName);
                    if (findTF != null)
                    {
                        return findTF;
                    }
                }
            }
            // Reached when no descendant matches, including when currentTF has no children.
            return null;
        }
        
        /// <summary>
        /// 朝向固定
        /// </summary>
        /// <param name="dir">方向</param>
        /// <param name="rotateSpeed">旋转速度</param>
        public static void LookAtDirection(this Transform currentTF, Vector3 dir, float rotateSpeed)
        {
            //如果为零向量，取消当前指令
            if (dir == Vector3.zero)
            {
                return;
            }

            // Quaternion.Lerp clamps t to 0..1, so each frame covers deltaTime*rotateSpeed of the
            // remaining turn. For example, 0.02 s at speed 5 covers 10%, and a product of 1 or
            // more snaps straight to the target.
            Quaternion targetRotate = Quaternion.LookRotation(dir); //直接转换成了四元数


            //由当前方向转到需要的方向会有个转向过程，速度通过lerp参数进行控制，speed越小就越平滑
            currentTF.rotation = Quaternion.Lerp(currentTF.rotation, targetRotate, Time.deltaTime * rotateSpeed);
        }

        /// <summary>
        /// 朝向固定
        /// </summary>
        /// <param name="pos">位置</param>
        /// <param name="rotateSpeed">旋转速度</param>
        public static void LookAtPosition(this Transform currentTF, Vector3 pos, float rotateSpeed)
        {
            // When pos equals the current position, dir is zero and LookAtDirection returns
            // without rotating.
            Vector3 dir = pos - currentTF.position;

            currentTF.LookAtDirection(dir, rotateSpeed);
        }
    } 
}
