/*
 * Maps six keys to UICommunicator handlers on each call. Arrows, Return and Escape call their
 * Available method on the frame they go down and their UpAvailable method on the frame they come
 * up. When a press and a release land in the same frame, both run, the down handler first.
 */
using UnityEngine;

/// <summary>
/// 遥控器按键：按下调用 Available 方法，松开调用 UpAvailable 方法
/// </summary>
public partial class UICommunicator
{
    void getKeyDownCode()
    {
        if (Input.GetKeyDown(KeyCode.UpArrow)) AvailableUp();
        if (Input.GetKeyDown(KeyCode.DownArrow)) AvailableDown();
        if (Input.GetKeyDown(KeyCode.LeftArrow)) AvailableLeft();
        if (Input.GetKeyDown(KeyCode.RightArrow)) AvailableRight();
        if (Input.GetKeyDown(KeyCode.Return)) AvailableSure();
        if (Input.GetKeyDown(KeyCode.Escape)) AvailableBack();
        if (Input.GetKeyUp(KeyCode.UpArrow)) UpAvailableUp();
        if (Input.GetKeyUp(KeyCode.DownArrow)) UpAvailableDown();
        if (Input.GetKeyUp(KeyCode.LeftArrow)) UpAvailableLeft();
        if (Input.GetKeyUp(KeyCode.RightArrow)) UpAvailableRight();
        if (Input.GetKeyUp(KeyCode.Return)) UpAvailableSure();
        if (Input.GetKeyUp(KeyCode.Escape)) UpAvailableBack();
    }
}
