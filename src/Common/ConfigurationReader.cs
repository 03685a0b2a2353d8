/*
 * Loads a text file from the Android package's assets and feeds its text to a callback line by
 * line.
 */
using UnityEngine;
using System;
using System.IO;

namespace Common
{
    /**
     * 配置文件读取类
     */
    public class ConfigurationReader
    {
        /** android 配置文件读取 */
        public static string GetConfigFile(string fileName)
        {
            // A jar:file URL pointing into the APK's assets folder; the loop below spins on
            // isDone, blocking the caller until the download finishes.
            var path = "jar:file://" + Application.dataPath + "!/assets/" + fileName;
            using WWW www = new WWW(path);
            while (true)
            {
                if (www.isDone)
                {
                    return www.text;
                }
            }
        }

        public static void ReaderFile(string content, Action<string> handle)
        {
            // ReadLine strips line endings and returns null at the end of the content.
            using (var r = new StringReader(content))
            {
                string line;
                while ((line = r.ReadLine()) != null)
                {
                    handle(line);
                }
            }
        }
    }
}
