/*
 * Launches the object it sits on. m_EjectCar picks 5 units/s left or right, since the integer
 * Range(0, 2) gives 0 or 1, and 15 upward. Each Update then adds gravity of 9.8 and moves the
 * object; nothing here stops it.
 */
using UnityEngine;

/// <summary>
/// 自毁组件：把卡车向上、向一侧抛出，受重力下落
/// </summary>
public class Projectile : MonoBehaviour
{
    Vector3 m_Velocity;                         //速度
    bool m_bEject = false;

    public void m_EjectCar()
    {
        m_Velocity = new Vector3(Random.Range(0, 2) == 0 ? -5f : 5f, 15f, 0);
        m_bEject = true;
    }

    void Update()
    {
        if (m_bEject)
        {
            m_Velocity += Vector3.down * 9.8f * Time.deltaTime;
            transform.position += m_Velocity * Time.deltaTime;
        }
    }
}
