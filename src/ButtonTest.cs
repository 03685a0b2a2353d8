/*
 * Test behaviour that grabs the sibling UIGameEvent on start and logs the persistent data path,
 * then each frame logs whether a .txt file exists at a path built from two strings.
 */
using System.IO;
using UnityEngine;

public class ButtonTest : MonoBehaviour
{
    private UIGameEvent uiGameEvent;

    void Start()
    {
        uiGameEvent = this.gameObject.GetComponent<UIGameEvent>();
        Debug.Log(Application.persistentDataPath);
    }  

	void Update () {

        string path = string.Empty;

        string strFileName = string.Empty;

        if (!File.Exists(path + @"//" + strFileName + @".txt"))
        {
            Debug.Log("不存在文件");
        }
        else
        {
            Debug.Log(File.OpenText(path + @"//" + strFileName + @".txt"));
        } 

    }

}
