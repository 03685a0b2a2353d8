using UnityEngine;

/// <summary>
/// 教程窗口
/// </summary>
public class UITutorial : MonoBehaviour
{
}
