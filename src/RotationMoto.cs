/*
 * Steps its GameObject by angle degrees like the plain rotation script, then fades two headlight
 * objects under the first child's moto/TurnNode node according to which way the object faces.
 * Facing is measured against world -Z (theta) and world -X (the sign of cosTheta2). Set bands of
 * theta switch both lights off, switch one on, or tint it a grey that darkens across its band.
 */
using UnityEngine;

public class RotationMoto : MonoBehaviour 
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
	
	GameObject headlight1;
	GameObject headlight2;
	GameObject taillight1;
	GameObject taillight2;
	
	private float m_nTime;
	/// 旋转轐的实际点
	private Vector3 pos = Vector3.zero;
	/// 转轴
	private Vector3 dir = Vector3.zero;
	/// 旋转角度 -1则为逆时针
	public float angle = -1;
	
	private Vector3 screenOut = new Vector3(0f,0f,-1.0f);
	private Vector3 screenLeft = new Vector3(-1f,0f,0f);
	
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
			
			// The lookup is repeated on every step, so this path must resolve each time a step
			// runs.
			headlight1 = transform.GetChild(0).Find("moto").Find("TurnNode").Find("headlight1").gameObject;
			headlight2 = transform.GetChild(0).Find("moto").Find("TurnNode").Find("headlight2").gameObject;
			
			if(headlight1!=null)
			{
				float cosTheta =	Vector3.Dot(screenOut,transform.forward.normalized);
				float cosTheta2 =	Vector3.Dot(screenLeft,transform.forward.normalized);
				
				// theta is the angle in degrees between forward and world -Z: 0 when facing -Z and
				// 180 when facing +Z.
				float theta = Mathf.Acos(cosTheta)*Mathf.Rad2Deg;
				
				if(cosTheta2>0)
				{
					if(theta>=100f && theta<180f)
					{
						headlight1.SetActive(false);
						headlight2.SetActive(false);
					}
					else if(theta>=90 && theta<100f)
					{
						headlight1.SetActive(true);
						// Brightness falls from 1 at theta 90 towards 0 near 100; for theta 95,
						// colorValue is 1 - 5/10 = 0.5.
						float colorValue = 1f-(theta-90f)/10f;
						Color color = new Color(colorValue,colorValue,colorValue,1f);
						headlight1.renderer.material.SetColor("_Color",color);
					}
					else if(theta>=70.0f && theta<80.0f)
					{
						headlight2.SetActive(true);
						float colorValue = 1f-(theta-70f)/10f;
						Color color = new Color(colorValue,colorValue,colorValue,1f);
						headlight2.renderer.material.SetColor("_Color",color);
					}
				}
				else if(cosTheta2<0)
				{
					if(theta>=100f && theta<180f)
					{
						headlight1.SetActive(false);
						headlight2.SetActive(false);
					}
					else if(theta>=90 && theta<100f)
					{
						headlight1.SetActive(true);
						float colorValue = 1f-(theta-90f)/10f;
						Color color = new Color(colorValue,colorValue,colorValue,1f);
						headlight1.renderer.material.SetColor("_Color",color);
						// On this side the second light is also switched off while the first one
						// fades.
						headlight2.SetActive(false);
					}
					else if(theta>=70.0f && theta<80.0f)
					{
						headlight2.SetActive(true);
						float colorValue = 1f-(theta-70f)/10f;
						Color color = new Color(colorValue,colorValue,colorValue,1f);
						headlight2.renderer.material.SetColor("_Color",color);
					}
				}
				else
				{
					// cosTheta2 is exactly 0 only when forward has no X component, and then both
					// lights go off.
					headlight1.SetActive(false);
					headlight2.SetActive(false);
					
				}
			}
			
			m_nTime = 0.0f;
		}
	}
}
