// Stand-in for Unity's Component, Behaviour and MonoBehaviour (coroutines included).
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject;
        internal bool m_bAwake;
        internal bool m_bStarted;

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public Transform transform { get { return gameObject.transform; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here, so setting it calls no OnEnable or OnDisable, unlike Unity's
        /// Behaviour.enabled.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine { m_Owner = this, m_Routine = routine };
            Engine.s_Coroutines.Add(co);
            co.m_Step();
            return co;
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)Engine.FindMethod(GetType(), methodName).Invoke(this, null));
        }
    }

    public class Coroutine
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal float m_fWakeTime;
        internal int m_nFrame;
        internal bool m_bDone;

        internal void m_Step()
        {
            if (!m_Routine.MoveNext()) { m_bDone = true; return; }
            WaitForSeconds wait = m_Routine.Current as WaitForSeconds;
            m_nFrame = Engine.s_nFrame;
            m_fWakeTime = Time.time + (wait == null ? 0 : wait.m_fSeconds);
        }
    }

    public class WaitForSeconds
    {
        internal float m_fSeconds;
        public WaitForSeconds(float seconds) { m_fSeconds = seconds; }
    }
}
