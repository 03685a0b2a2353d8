// Stand-in for Unity's prefab instantiation. A prefab here is a text file, one object a line,
// children indented two spaces under their parent: "Name [Component ...] [key=value ...]".
// Keys: pos=x,y,z, size=x,y,z (BoxCollider and Renderer), layer=N, active=0, or a public field or
// property of one of the line's components.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Prefab
    {
        internal static bool s_bBuilding;

        internal static GameObject Build(GameObject asset)
        {
            List<GameObject> parents = new List<GameObject>();
            s_bBuilding = true;
            try
            {
                foreach (string line in asset.m_strPrefab.Split('\n').Where(l => l.Trim().Length > 0))
                {
                    int depth = (line.Length - line.TrimStart().Length) / 2;
                    string[] tokens = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    GameObject go = new GameObject(tokens[0]);
                    List<Component> comps = new List<Component> { go.transform };
                    foreach (string token in tokens.Skip(1).Where(t => !t.Contains('=')))
                        comps.Add(go.AddComponent(Engine.FindType(token) ?? throw new Exception("no component " + token)));
                    foreach (string token in tokens.Skip(1).Where(t => t.Contains('=')))
                    {
                        string key = token.Substring(0, token.IndexOf('=')), value = token.Substring(key.Length + 1);
                        if (key == "pos") go.transform.localPosition = ToVector(value);
                        else if (key == "layer") go.layer = int.Parse(value);
                        else if (key == "active") go.activeSelf = value != "0";
                        else if (key == "size")
                        {
                            foreach (BoxCollider box in comps.OfType<BoxCollider>()) box.size = ToVector(value);
                            foreach (Renderer r in comps.OfType<Renderer>()) r.size = ToVector(value);
                        }
                        else SetMember(comps, key, value);
                    }
                    parents.RemoveRange(depth, parents.Count - depth);
                    // The parent setter keeps world pose, so pos acts as a world position once the
                    // child is attached, unlike a Unity prefab, whose children keep their local
                    // positions.
                    if (depth > 0) go.transform.parent = parents[depth - 1].transform;
                    parents.Add(go);
                }
            }
            finally
            {
                s_bBuilding = false;
            }
            parents[0].name = asset.name + "(Clone)";
            Engine.Wake(parents[0]);
            return parents[0];
        }

        static Vector3 ToVector(string value)
        {
            float[] f = value.Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
            return new Vector3(f[0], f[1], f[2]);
        }

        static void SetMember(List<Component> comps, string key, string value)
        {
            foreach (Component c in comps)
            {
                FieldInfo f = c.GetType().GetField(key);
                PropertyInfo p = c.GetType().GetProperty(key);
                Type type = f != null ? f.FieldType : p != null ? p.PropertyType : null;
                if (type == null) continue;
                object v = type == typeof(Vector3) ? ToVector(value) : type.IsEnum ? Enum.Parse(type, value)
                    : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
                if (f != null) f.SetValue(c, v); else p.SetValue(c, v);
                return;
            }
            throw new Exception("no member " + key);
        }
    }
}
