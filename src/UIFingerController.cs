/// <summary>
/// 教程指示：按钮点击后，正在更新教程时指示 ICON 移到下一步
/// </summary>
public class UIFingerController : Singleton<UIFingerController>
{
    public void CallWhenButtonOnClick()
    {
        PlayerBase player = Client.m_GetInstance().m_nPlayerBase;
        // A click advances the step only while the tutorial flag is 1, and the new index is saved
        // immediately under moto_tutroial.
        if (player.m_IsTutorialUpdate == 1)
        {
            player.m_TutorialIndex += 1;
            SingletonNoMono<DataSaveManager>.Instance.Save<int>("moto_tutroial", player.m_TutorialIndex);
        }
    }
}
