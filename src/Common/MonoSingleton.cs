/*
 * Base for single-instance components. Instance returns the scene's existing T or creates a
 * GameObject carrying one, and Init runs when the instance is adopted.
 */
using UnityEngine;

namespace Common
{
	public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
	{
		private static T instance = null;
		
		public static T Instance{
			get{
				if (instance == null)
				{
					instance = FindObjectOfType<T>();
					if (instance == null)
					{
						// AddComponent runs Awake at once, which stores the new component and
						// calls Init.
						new GameObject("MonoSingleton of "+ typeof(T).Name).AddComponent<T>();
					}
					else
					{
						instance.Init();
					}
				}
				return instance;
            }
		}
		
		protected void Awake()
		{
			if(instance == null)
			{
                instance = this as T;
				Init();
			}
		}
		
		protected virtual void Init(){}
	}
}
