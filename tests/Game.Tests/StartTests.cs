/*
 * Boots the game through the shared test host and checks what the player sees first: the main
 * window, the loading window, the saved profile and the exit prompt. Each test calls StartGame for
 * a fresh scene, then drives it only through frame steps, key presses and pointer clicks. The
 * profile test also calls StartGame a second time in the same test, which rebuilds the scene while
 * the save folder keeps its files, so the second start reads back what the first wrote.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartTests : GameTest
    {
        [Fact]
        public void TheStartReachesTheMainWindow()
        {
            Client client = StartGame();
            Assert.NotNull(GameObject.Find("MainPanel/MapBt"));
            Assert.Equal("MainWin", client.m_strCurrentScriptName);
            Assert.False(client.m_LoadWin.activeSelf);
            Assert.False(UIGoldGiftPanel.Instance.gameObject.activeSelf);
            // Exactly one dialog panel and one dialog component under the UI anchor are expected
            // after start.
            Assert.Single(client.m_UiAnchor.GetComponentsInChildren<Transform>(), t => t.name == "DialogPanel");
            Assert.Single(client.m_UiAnchor.GetComponentsInChildren<UiDialog>());
        }

        [Fact]
        public void TheLoadingWindowShowsTheLevelWithATipAndAsksForABannerAd()
        {
            Client client = StartGame();
            Transform panel = client.m_LoadWin.transform.Find("Panel1");
            // The call and the seven frames run inside CaptureLog, so anything written to the
            // error stream while the loading window opens ends up in the log string.
            string log = CaptureLog(() =>
            {
                client.SetLoadingWindow(2, "城市赛道", 2);
                Step(7);
            });
            Assert.True(client.m_LoadWin.activeSelf && panel.gameObject.activeSelf);
            Assert.Equal(("城市赛道", "生存模式"), (panel.Find("name").GetComponent<UILabel>().text, panel.Find("mode").GetComponent<UILabel>().text));
            Assert.StartsWith("注意：", panel.Find("Tips").GetComponent<UILabel>().text);
            Assert.Contains("Android: PlayAds(0)", log);

            // Calling with the single argument still leaves the window active but hides Panel1.
            client.SetLoadingWindow(1);
            Assert.True(client.m_LoadWin.activeSelf);
            Assert.False(panel.gameObject.activeSelf);
        }

        [Fact]
        public void AFirstLaunchSavesTheProfileAndARestartReloadsIt()
        {
            StartGame();
            Assert.Equal(4, Saves.Get<int>("moto_itecount", 0));
            Assert.Equal("4,0,1,0", Saves.Get<string>("moto_ite3", ""));
            Assert.Equal(2, Saves.Get<int>("moto_levelItecount", 0));
            Assert.Equal("1,0,0,0,0", Saves.Get<string>("moto_levelItem0", ""));
            Assert.Equal("2,2,0,0,0", Saves.Get<string>("moto_levelItem1", ""));
            Assert.Equal(Comm.PHYSICL_MAX, Saves.Get<int>("moto_currency_physical", 0));

            // Overwrites one saved moto entry before restarting, so the asserts below only pass if
            // the restart reads the profile from the saves.
            Saves.Save<string>("moto_ite2", "3,2,2,10");
            PlayerBase player = StartGame().m_nPlayerBase;
            Assert.Equal(4, player.m_lMotaItmes.Count);
            Assert.Equal(2, player.m_nCurrentMotoIndex);
            Assert.Equal(3, player.GetCurrentTemplate().m_nId);
            // Expects the level item states that the restart reads back from the two saved level
            // entries.
            Assert.Equal(new[] { 0, 2 }, player.m_lLevelItems.ConvertAll(l => l.m_nState));
            Assert.Equal("生存赛道", player.m_lLevelItems[1].m_nTemplate.m_strName);
            Assert.Equal(Comm.PHYSICL_MAX, player.m_nPhysical);
        }

        [Fact]
        public void ASecondEscapeWithinOneAndAHalfSecondsOpensTheExitPrompt()
        {
            StartGame();
            GameObject exit = GameObject.Find("UIPublicPanel").transform.Find("ExitWin").gameObject;
            // Each Press spans two frames, so these two presses are more than 60 frames apart and
            // must not count as a double press.
            Press(KeyCode.Escape);
            Step(60);
            Press(KeyCode.Escape);
            Assert.False(exit.activeSelf);

            Step(60);
            Press(KeyCode.Escape);
            // Only five frames separate this pair, which is close enough to open the prompt.
            Step(5);
            Press(KeyCode.Escape);
            Assert.True(exit.activeSelf);

            ClickWithHand("ExitWin/Cancel");
            Assert.False(exit.activeSelf);
            Assert.False(Application.isQuit);

            // With this answer set, a double Escape must leave the prompt closed.
            AndroidJavaObject.m_Answers["ExitGame"] = 1;
            Press(KeyCode.Escape);
            Press(KeyCode.Escape);
            Assert.False(exit.activeSelf);

            AndroidJavaObject.m_Answers["ExitGame"] = 0;
            // Waiting 60 frames keeps the earlier presses from pairing with the next one.
            Step(60);
            Press(KeyCode.Escape);
            Press(KeyCode.Escape);
            ClickWithHand("ExitWin/Sure");
            Assert.True(Application.isQuit);
        }
    }
}
