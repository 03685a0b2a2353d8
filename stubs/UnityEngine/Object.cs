// Stand-in for Unity's UnityEngine.Object: names, deferred Destroy, Instantiate of prefab assets,
// FindObjectOfType, and the equality that treats a destroyed object as null.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool m_bDestroyed;

        public static void Destroy(Object obj)
        {
            if (obj != null) Engine.s_Destroy.Add(obj);
        }

        public static Object Instantiate(Object original)
        {
            // Only a prefab GameObject's text is built here; Unity clones any Object, scene
            // objects included.
            return Prefab.Build((GameObject)original);
        }

        public static Object FindObjectOfType(Type type)
        {
            return Engine.s_Scene.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.m_Components).FirstOrDefault(c => type.IsInstanceOfType(c));
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.m_bDestroyed; }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public override string ToString() { return name; }
    }
}
