/*
 * Gold gift panel that keeps its most recently awakened instance in a static field and shows or
 * hides itself.
 */
using UnityEngine;

/// <summary>
/// 金币礼包面板
/// </summary>
public class UIGoldGiftPanel : MonoBehaviour
{
    public static UIGoldGiftPanel Instance = null;

    void Awake()
    {
        Instance = this;
    }

    public void Show(bool isShow)
    {
        gameObject.SetActive(isShow);
    }
}
