// Stand-in for Unity's physics queries: box colliders and raycasts against their world boxes.
using System;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component { }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public static class LayerMask
    {
        /// <summary>
        /// Only "UI" is known here; Unity also resolves the other built-in and user-defined layer
        /// names, and gives -1 only for unknown ones.
        /// </summary>
        public static int NameToLayer(string layerName) { return layerName == "UI" ? 5 : -1; }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            return Raycast(ray.origin, ray.direction, out hit, maxDistance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = new RaycastHit();
            Vector3 dir = direction.normalized;
            float best = maxDistance;
            // Only BoxCollider shapes are tested here; Unity's query hits every collider type.
            foreach (BoxCollider box in Engine.s_Scene.Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0)
                .SelectMany(g => g.m_Components.OfType<BoxCollider>()))
            {
                Vector3 s = box.transform.lossyScale;
                Vector3 c = box.transform.position + Vector3.Scale(box.center, s);
                Vector3 half = Vector3.Scale(box.size, s) * 0.5f;
                float[] o = { origin.x - c.x, origin.y - c.y, origin.z - c.z };
                float[] d = { dir.x, dir.y, dir.z };
                float[] h = { Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z) };
                float near = 0, far = float.MaxValue;
                bool inside = true;
                for (int i = 0; i < 3; i++)
                {
                    inside &= Math.Abs(o[i]) < h[i];
                    if (d[i] == 0) { if (Math.Abs(o[i]) > h[i]) far = -1; continue; }
                    float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (inside || near > far || near > best) continue;
                best = near;
                hit.point = origin + dir * near;
                hit.collider = box;
            }
            return hit.collider != null;
        }
    }
}
