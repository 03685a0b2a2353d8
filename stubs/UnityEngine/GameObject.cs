// Stand-in for Unity's GameObject: components, activity, lookup by name or path, SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal List<Component> m_Components = new List<Component>();
        internal string m_strPrefab;                 // text of a prefab asset, built by Instantiate
        public Transform transform;
        public int layer;
        public bool activeSelf = true;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            if (inScene) Engine.s_Scene.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only Awake is triggered here; Unity also calls OnEnable or OnDisable on the object's
            // behaviours when its active state changes.
            activeSelf = value;
            if (activeInHierarchy) Engine.Wake(this);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            m_Components.Add(c);
        }

        internal Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (activeInHierarchy && !Prefab.s_bBuilding) Engine.Awake(c);
            return c;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(string className) { return AddComponent(Engine.FindType(className)); }

        internal Component GetComponent(Type type)
        {
            return m_Components.FirstOrDefault(c => !c.m_bDestroyed && type.IsInstanceOfType(c));
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(string type) { return GetComponent(Engine.FindType(type)); }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> list = new List<T>();
            if (!activeInHierarchy) return list.ToArray();
            list.AddRange(m_Components.OfType<T>());
            foreach (Transform child in transform.m_Children) list.AddRange(child.gameObject.GetComponentsInChildren<T>());
            return list.ToArray();
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public static GameObject Find(string name)
        {
            return Engine.s_Scene.FirstOrDefault(g => g.activeInHierarchy &&
                (name.Contains('/') ? ("/" + g.transform.Path).EndsWith("/" + name) : g.name == name));
        }

        /// <summary>
        /// A message that no component receives passes silently here, unlike Unity's default, which
        /// logs an error.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in m_Components.ToArray())
            {
                MethodInfo m = Engine.FindMethod(c.GetType(), methodName);
                if (m == null) continue;
                m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }
}
