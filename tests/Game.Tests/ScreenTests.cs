/*
 * Covers the menu screens and their input. Each main window button opens its panel and Back
 * returns, the arrows move the hand pointer, and Enter clicks under it. Remote direction messages
 * set the axes. Open windows are checked by panel name in the scene and by component name on
 * client.m_UiAnchor.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ScreenTests : GameTest
    {
        [Fact]
        public void EachMainWindowButtonOpensItsWindowAndItsBackButtonReturns()
        {
            Client client = StartGame();
            // Each row holds a main window button, the panel it opens, and the component added to
            // m_UiAnchor while that panel is up.
            string[,] windows = { { "MapBt", "MapPanel", "UiMapWin" }, { "MotoBt", "MotoChangePanel", "MotoChangeWin" },
                { "ShopBt", "BuyItemPanel", "UiBuyItemWin" }, { "PropertyBt", "PropertyPanel", "UIProperty" }, { "WeaponBt", "WeaponPanel", "UIWeapon" } };
            for (int i = 0; i < windows.GetLength(0); i++)
            {
                ClickWithHand("MainPanel/" + windows[i, 0]);
                Assert.NotNull(GameObject.Find(windows[i, 1]));
                Assert.Null(GameObject.Find("MainPanel"));
                Assert.NotNull(client.m_UiAnchor.GetComponent(windows[i, 2]));
                // The main window's component leaves the anchor while another window is open.
                Assert.Null(client.m_UiAnchor.GetComponent("MainWin"));

                ClickWithHand(windows[i, 1] + "/Back");
                Assert.NotNull(GameObject.Find("MainPanel"));
                Assert.Null(GameObject.Find(windows[i, 1]));
                Assert.Null(client.m_UiAnchor.GetComponent(windows[i, 2]));
            }
        }

        [Fact]
        public void TheArrowsMoveTheHandWhichPulsesOnlyOverAButton()
        {
            StartGame();
            TweenScale pulse = Hand.GetComponent<TweenScale>();
            Vector3 start = Hand.position;
            Step();
            // The hand starts over a button, so its pulse runs after one frame. Five frames right
            // keep it over a button, and fifteen frames up leave the buttons and stop the pulse.
            Assert.True(pulse.enabled);

            Hold(KeyCode.RightArrow, 5);
            Assert.True(Hand.position.x > start.x);
            Assert.Equal(start.y, Hand.position.y, 4);
            Assert.True(pulse.enabled);

            Hold(KeyCode.UpArrow, 15);
            Assert.True(Hand.position.y > start.y);
            Assert.False(pulse.enabled);
        }

        [Fact]
        public void ReturnAndKeypadEnterEachClickOncePerPress()
        {
            Client client = StartGame();
            // With the tutorial update on, the clicks also write moto_tutroial.
            client.m_nPlayerBase.m_IsTutorialUpdate = 1;
            int clicks = 0;
            GameObject.Find("MainPanel/MapBt").GetComponent<UIGameEvent>().onClick = (obj, index) => clicks++;
            Press(KeyCode.KeypadEnter);
            // Five steps after each press still count one click per press.
            Step(5);
            Assert.Equal(1, clicks);
            Press(KeyCode.Return);
            Step(5);
            Assert.Equal(2, clicks);
            // each click moves the tutorial pointer on
            Assert.Equal(32, Saves.Get<int>("moto_tutroial", 0));

            // in a race the pointer takes no clicks
            Singleton<KBDController>.Instance.isPlaying(true);
            Press(KeyCode.KeypadEnter);
            Assert.Equal(2, clicks);
        }

        [Fact]
        public void TheRemotesDirectionMessagesSetTheAxesAndPrompt()
        {
            StartGame();
            GameObject system = GameObject.Find("GameSystem");
            UICommunicator remote = Singleton<UICommunicator>.Instance;
            // SendMessage to GameSystem stands in for the remote. A release such as UpAvailableUp
            // returns its axis to 0, and the prompt shows each axis value.
            system.SendMessage("AvailableLeft");
            Assert.Equal((-1f, "向左：-1"), (remote.Horizontal, Prompt));
            system.SendMessage("AvailableUp");
            Assert.Equal((1f, "向上：1"), (remote.Vertical, Prompt));
            system.SendMessage("UpAvailableUp");
            Assert.Equal((0f, "向上：0"), (remote.Vertical, Prompt));
            system.SendMessage("AvailableRight");
            Assert.Equal(1f, remote.Horizontal);
        }
    }
}
