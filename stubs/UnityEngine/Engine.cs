// Stand-in for the Unity engine's player loop, driven by the host and the tests: it steps frames
// (Start, Update, coroutines, deferred destroys), presses and releases keys, and clears the scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> s_Scene = new List<GameObject>();
        internal static List<Object> s_Destroy = new List<Object>();
        internal static List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static int s_nFrame;
        static HashSet<KeyCode> s_PendingDown = new HashSet<KeyCode>(), s_PendingUp = new HashSet<KeyCode>();
        static Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        public static void KeyDown(KeyCode key) { s_PendingDown.Add(key); Input.s_Held.Add(key); }
        public static void KeyUp(KeyCode key) { s_PendingUp.Add(key); Input.s_Held.Remove(key); }

        /// <summary>Runs one frame of the given length.</summary>
        public static void Step(float deltaTime)
        {
            s_nFrame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Time.realtimeSinceStartup += deltaTime;
            Input.s_Down = s_PendingDown; s_PendingDown = new HashSet<KeyCode>();
            Input.s_Up = s_PendingUp; s_PendingUp = new HashSet<KeyCode>();

            List<Behaviour> live = s_Scene.SelectMany(g => g.m_Components).OfType<Behaviour>().ToList();
            foreach (Behaviour b in live)
            {
                if (b.m_bStarted || !Runs(b)) continue;
                b.m_bStarted = true;
                // A Start written as an IEnumerator is invoked here but never stepped, so its body
                // does not run; Unity runs such a Start as a coroutine.
                Call(b, "Start");
            }
            foreach (Behaviour b in live)
            {
                // LateUpdate and FixedUpdate are never called here, unlike Unity.
                if (b.m_bStarted && Runs(b)) Call(b, "Update");
            }
            foreach (Coroutine co in s_Coroutines.ToList())
            {
                if (co.m_bDone || co.m_Owner.m_bDestroyed) { s_Coroutines.Remove(co); continue; }
                // Coroutines of an inactive object are only skipped here and go on once it is
                // active again; Unity stops them when the object is deactivated.
                if (co.m_Owner.gameObject.activeInHierarchy && co.m_nFrame < s_nFrame && Time.time >= co.m_fWakeTime - 1e-4f)
                {
                    try { co.m_Step(); } catch (Exception e) { Debug.LogError(e); co.m_bDone = true; }
                }
            }
            DestroyPending();
        }

        /// <summary>Destroys every object of the scene at once.</summary>
        public static void Clear()
        {
            while (s_Scene.Count > 0)
            {
                s_Destroy.AddRange(s_Scene.Where(g => g.transform.parent == null));
                DestroyPending();
            }
            s_Coroutines.Clear();
            Input.s_Held.Clear(); Input.s_Down.Clear(); Input.s_Up.Clear();
            s_PendingDown.Clear(); s_PendingUp.Clear();
            Application.isQuit = false;
        }

        static bool Runs(Behaviour b) { return !b.m_bDestroyed && b.enabled && b.gameObject.activeInHierarchy; }

        static void DestroyPending()
        {
            while (s_Destroy.Count > 0)
            {
                Object o = s_Destroy[0];
                s_Destroy.RemoveAt(0);
                DestroyNow(o);
            }
        }

        static void DestroyNow(Object o)
        {
            if (o.m_bDestroyed) return;
            GameObject go = o as GameObject;
            if (go != null)
            {
                foreach (Transform child in go.transform.m_Children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in go.m_Components.ToList()) DestroyNow(c);
                go.m_bDestroyed = true;
                if (go.transform.parent != null) go.transform.parent.m_Children.Remove(go.transform);
                s_Scene.Remove(go);
                return;
            }
            Component comp = (Component)o;
            comp.m_bDestroyed = true;
            if (comp.m_bAwake) Call(comp, "OnDestroy");
            if (!(comp is Transform)) comp.gameObject.m_Components.Remove(comp);
        }

        internal static void Wake(GameObject go)
        {
            if (Prefab.s_bBuilding || !go.activeInHierarchy) return;
            foreach (Component c in go.m_Components.ToList())
            {
                if (!c.m_bAwake && !c.m_bDestroyed) Awake(c);
            }
            foreach (Transform child in go.transform.m_Children.ToList()) Wake(child.gameObject);
        }

        /// <summary>
        /// No OnEnable follows Awake here, and nothing calls OnDisable, unlike Unity, which calls
        /// them as components become active or inactive.
        /// </summary>
        internal static void Awake(Component c)
        {
            c.m_bAwake = true;
            Call(c, "Awake");
        }

        static void Call(Component c, string method)
        {
            MethodInfo m = FindMethod(c.GetType(), method);
            if (m == null || m.GetParameters().Length > 0) return;
            try { m.Invoke(c, null); }
            catch (TargetInvocationException e) { Debug.LogError(c.GetType().Name + "." + method + ": " + e.InnerException); }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
                if (m != null) return m;
            }
            return null;
        }

        internal static Type FindType(string name)
        {
            if (!s_Types.ContainsKey(name))
            {
                s_Types[name] = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(a => a.GetExportedTypes())
                    .FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
            }
            return s_Types[name];
        }
    }
}
