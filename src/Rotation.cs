/*
 * Turns its GameObject by angle degrees in fixed steps, either orbiting a pivot or spinning in
 * place, and Start fixes the pivot and axis once from the starting transform.
 */
using UnityEngine;

public class Rotation : MonoBehaviour 
{
	public enum Mode
	{
		/// 围绕某一轴旋转
		RotateAround,
		/// 自转
		Rotate,
	}
	
	public enum Axis
	{
		Up,
		Forward,
		Right
	}
	
	/// 旋转模式
	public Mode mode;
	/// 转轴
	public Axis axis;
	/// 旋转轨道
	public Vector3 point = Vector3.zero;
	
	private float m_nTime;
	/// 旋转轐的实际点
	private Vector3 pos = Vector3.zero;
	/// 转轴
	private Vector3 dir = Vector3.zero;
	/// 旋转角度 -1则为逆时针
	public float angle = -1;
	
	void Start()
	{
		pos = transform.position + point;
		
		if(axis == Axis.Up)
		{
			dir = transform.up;
		}
		else if(axis == Axis.Forward)
		{
			dir = transform.forward;
		}
		else if(axis == Axis.Right)
		{
			dir = transform.right;
		}
	}
	
	void Update() 
	{
		m_nTime += Time.deltaTime;
		
		// Leftover time is dropped on reset: at 60 fps each frame adds about 0.0167 s, so the sum
		// first passes 0.02 on the second frame, giving about 30 steps a second.
		if (m_nTime > 0.02f)
		{
			if(mode == Mode.RotateAround)
			{
				transform.RotateAround(pos, dir, angle);
			}
			else if(mode == Mode.Rotate)
			{
				transform.Rotate(dir, angle);
			}
			
			m_nTime = 0.0f;
		}
	}
}
