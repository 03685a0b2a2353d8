// Stand-in for Unity's Resources, TextAsset and WWW: assets are files under the data path.
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            string file = Application.dataPath + "/Resources/" + path;
            string name = System.IO.Path.GetFileName(path);
            if (File.Exists(file + ".prefab"))
                return new GameObject(name, false) { m_strPrefab = File.ReadAllText(file + ".prefab") };
            if (File.Exists(file + ".json")) return new TextAsset { name = name, text = File.ReadAllText(file + ".json") };
            if (File.Exists(file + ".txt")) return new TextAsset { name = name, text = File.ReadAllText(file + ".txt") };
            if (File.Exists(file + ".wav")) return AudioClip.FromWav(file + ".wav");
            return null;
        }

        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }

    public class WWW : System.IDisposable
    {
        /// <summary>
        /// The file is read in the constructor, so isDone is true at once, unlike Unity, where WWW
        /// loads in the background and isDone becomes true only later.
        /// </summary>
        public bool isDone = true;
        public string text;

        public WWW(string url)
        {
            string jar = "jar:file://" + Application.dataPath + "!/assets/";
            string file = url.StartsWith(jar) ? Application.dataPath + "/StreamingAssets/" + url.Substring(jar.Length)
                : url.Replace("file://", "");
            text = File.Exists(file) ? File.ReadAllText(file) : "";
        }

        // The file is read whole and closed in the constructor, so nothing is left to release.
        public void Dispose() { }
    }
}
