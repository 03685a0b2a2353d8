/*
 * Stores each value as text in its own file, named key plus ".seal", under the persistent data
 * path, and reads it back converted to the requested type.
 */
using System;
using System.IO;
using UnityEngine;

public class DataSaveManager : SingletonNoMono<DataSaveManager>
{
    private string FolderName = Application.persistentDataPath;

    public void Save<T>(string key, T value)
    {
            StreamWriter sw;
            // Any existing file is deleted and then recreated, so each Save replaces the whole
            // value.
            FileInfo t = new FileInfo(FolderName + "//" + key + ".seal");
            if (t.Exists)
            {
                t.Delete();
            }
            sw = t.CreateText();
            sw.Write(value.ToString());
            sw.Close();
            sw.Dispose();
    }

    public T Get<T>(string key, T defaultValue)
    {
        StreamReader sr = null;
        if (File.Exists(FolderName + "//" + key + ".seal") == false)
        {
            return defaultValue;
        }
        else
        {
                sr = File.OpenText(FolderName + "//" + key + ".seal");
            string value = sr.ReadToEnd();
            sr.Close();
            sr.Dispose();
            // Convert.ChangeType parses the stored text, so "19" read as int gives 19. Text that
            // does not parse as T throws.
            return (T)Convert.ChangeType(value, typeof(T));
        }
    }
}
