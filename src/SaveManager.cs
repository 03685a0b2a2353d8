/*
 * Persists one object per type as JSON text, in a file named after the type's full name under the
 * persistent data path. Get reads the file back. When isinit is true, Get first writes a
 * default-constructed object if the file cannot be opened or its first line is empty.
 */
using Newtonsoft.Json;
using System.IO;
using System;
using UnityEngine;
//数据管理类
public class SaveManager :SingletonNoMono<SaveManager>
{
    //存储数据
    public void Save<T>(T type) where T:new()
    {
        string dirPath = Application.persistentDataPath;

        string content = JsonConvert.SerializeObject(type);

        StreamWriter sw;
        // Any existing file is deleted and rewritten, so each type keeps a single saved value.
        FileInfo fi = new FileInfo(dirPath + "//" + typeof(T).FullName + ".txt");
        
        if (fi.Exists)
        {
            fi.Delete();
        }


        sw = fi.CreateText();
        sw.WriteLine(content);
        sw.Close();
        sw.Dispose();
    }

    /// <summary>读取存档数据
    /// 
    /// </summary>
    public T Get<T>(bool isinit) where T:new()
    {
        string dirPath = Application.persistentDataPath;
        StreamReader sr = null;
        string filename = typeof(T).FullName;
       


        try
        {
            sr = File.OpenText(dirPath + "//" + filename + ".txt");
        }
        catch (Exception)
        {
            // With isinit false, a missing or unreadable file yields default(T), which is null for
            // class types.
            if (isinit == false)
            {
                return default(T);
            }
            
            Save<T>(new T());
           
            sr = File.OpenText(dirPath + "//" + filename + ".txt");
        }

        T t = default(T);

        string content = string.Empty;


        string line = sr.ReadLine();
        // With isinit true, an empty first line writes a fresh default and reads again. The retry
        // stops because the new file's first line is the serialized object, which is not empty.
        if (string.IsNullOrEmpty (line) || line == string.Empty)
        {
          
            sr.Close();
            sr.Dispose();
          
            if (!isinit)
            {
                return default(T);
            }

            Save<T>(new T());
            return Get<T>(true);
      
        }

        while (line != null)
        {
           
          
            content += line;
            line = sr.ReadLine();
        }
        sr.Close();
        sr.Dispose();
        // Lines are joined without separators before parsing, which is harmless for JSON.
        t = JsonConvert.DeserializeObject<T>(content);
        return t;
    }
}
