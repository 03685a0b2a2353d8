// Stand-in for Unity's rendering types: Renderer (with a size for its bounds), Bounds, Material,
// Color, Camera and Light. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public Vector3 size = Vector3.one;
        public Material material = new Material();
        public Bounds bounds { get { return new Bounds { size = Vector3.Scale(size, transform.lossyScale) }; } }
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public class Material
    {
        public Dictionary<string, Color> m_Colors = new Dictionary<string, Color>();
        public void SetColor(string name, Color color) { m_Colors[name] = color; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color green { get { return new Color(0, 1, 0, 1); } }
    }

    public class Camera : Behaviour
    {
        /// <summary>Orthographic size 1: one world unit is half the screen's height in pixels.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = position;
            float k = Screen.height / 2f;
            return new Vector3(p.x * k + Screen.width / 2f, p.y * k + Screen.height / 2f, p.z);
        }
    }

    public class Light : Behaviour { }

    public class Animator : Behaviour
    {
        Dictionary<string, bool> m_Bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { m_Bools[name] = value; }
        public bool GetBool(string name) { return m_Bools.TryGetValue(name, out bool b) && b; }
    }
}
