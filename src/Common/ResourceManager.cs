/*
 * Maps short names to Resources paths read from ResMap.txt, then loads assets through that map.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Common
{
    public class ResourceManager
    {
        static Dictionary<string, string> map = new Dictionary<string, string>();

        /// <summary>
        /// Runs once, before the class is first used.
        /// </summary>
        static ResourceManager()
        {
            string content = ConfigurationReader.GetConfigFile("ResMap.txt");
            ConfigurationReader.ReaderFile(content, BuildMap);
        }

        static void BuildMap(string line)
        {
            // Expects "key=value" lines. Text after a second '=' is dropped, and a line with no
            // '=' or a repeated key throws.
            string[] r = line.Split('=');
            map.Add(r[0], r[1]);
        }

        public static T Load<T>(string fileName) where T : UnityEngine.Object
        {
            // An unknown name gives null rather than an error.
            if (!map.ContainsKey(fileName))
            {
                return null;
            }
            string realFileName = map[fileName];
            return Resources.Load<T>(realFileName);
        }
    }
}
