/*
 * Exercises the payment, ads and settings layer. SDKManager and RunSdk reach the host through
 * AndroidJavaObject, whose m_Answers dictionary supplies the replies, and host callbacks arrive as
 * SendMessage calls on GameSystem. The tests check the resulting prompts, saved gold and parsed
 * settings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SdkTests : GameTest
    {
        [Fact]
        public void AGoldPackOrderAnsweredUnpaidAddsNothingAndAPaidAnswerAddsThePack()
        {
            Client client = StartGame();
            client.ShowBuyItemWindow();
            // With the default answers the order comes back unpaid: a failure prompt, no gold, and
            // the label left at 0.
            ClickWithHand("BuyItemPanel/Gold2");
            Assert.Equal("支付失败", Prompt);
            Assert.Equal(0, client.m_nPlayerBase.m_nGold);
            Assert.Equal("0", GameObject.Find("BuyItemPanel/Gold").GetComponent<UILabel>().text);

            // A later OrderBack of 1,2 counts as paid for pack 2, adding and saving
            // Comm.GOLD_COUNT[2].
            GameObject.Find("GameSystem").SendMessage("OrderBack", "1,2");
            Assert.Equal("支付成功", Prompt);
            Assert.Equal(Comm.GOLD_COUNT[2], client.m_nPlayerBase.m_nGold);
            Assert.Equal(Comm.GOLD_COUNT[2], Saves.Get<int>("moto_currency_gold", 0));
        }

        [Fact]
        public void PayCallsBackWithTheHostsResultAndIgnoresOtherCodes()
        {
            StartGame();
            SDKManager sdk = Singleton<SDKManager>.Instance;
            List<PayResult> results = new List<PayResult>();
            // Pay reports Failed at once. Of the four finish codes only two add a result, Success
            // then Cancel.
            sdk.Pay(1, results.Add);
            Assert.Equal(new[] { PayResult.Failed }, results);
            foreach (string code in new[] { "0", "2", "5", "" })
                sdk.OnPayFinish(code);
            Assert.Equal(new[] { PayResult.Failed, PayResult.Success, PayResult.Cancel }, results);
        }

        [Fact]
        public void AdsPlayByTheirChanceAfterTheirDelayAndCallBackOnClose()
        {
            StartGame();
            SDKManager sdk = Singleton<SDKManager>.Instance;
            int closed = 0;
            // Chances of 0 and 101 never close within five frames. At the 30 frames per second the
            // frame-rate test measures, 10 frames (about 0.33 s) fall short of the 0.5 second
            // delay and 16 (about 0.53 s) pass it.
            sdk.PlayAds(0, 1, () => closed++);
            sdk.PlayAds(101, 1, () => closed++);
            Step(5);
            Assert.Equal(0, closed);

            sdk.PlayAds(100, 1, () => closed++, 0.5f);
            Step(10);
            Assert.Equal(0, closed);
            Step(6);
            Assert.Equal(1, closed);
        }

        [Fact]
        public void SettingsPushedAsStringsAreParsedAndThePriceFollowsTheOperator()
        {
            StartGame();
            GameObject system = GameObject.Find("GameSystem");
            SDKManager sdk = Singleton<SDKManager>.Instance;
            Package pack = new Package { CMPrice = 1, CUPrice = 2, CTPrice = 3 };
            // Operator 1 picks CUPrice and 2 picks CTPrice, while an unknown 9 falls back to
            // CMPrice.
            system.SendMessage("SetOperate", "1");
            Assert.Equal((OperateType.CU, 2f), (sdk.Operate, sdk.GetPrice(pack)));
            system.SendMessage("SetOperate", "2");
            Assert.Equal(3f, sdk.GetPrice(pack));
            system.SendMessage("SetOperate", "9");
            Assert.Equal(1f, sdk.GetPrice(pack));

            system.SendMessage("SetEnterMainPanelPopPackage", "3");
            system.SendMessage("SetThreePopIndex", "2");
            // Flags arrive as text and parse regardless of case, but a numeric 1 throws
            // FormatException rather than reading as true.
            system.SendMessage("SetCheatBuy", "True");
            system.SendMessage("SetCheatClose", "false");
            system.SendMessage("SetPriceOpactiy", "60");
            system.SendMessage("SetAbout", "关于");
            system.SendMessage("SetMoreGame", "true");
            Assert.Equal(3, (int)sdk.EnterMainPanel);
            Assert.Equal(2, sdk.ThreePackageIndex);
            Assert.Equal((true, false, true), (sdk.IsCheatBuy, sdk.IsCheatClose, sdk.ShowMoreGame));
            Assert.Equal((60, "关于"), (sdk.PriceOpactiy, sdk.AboutDesc));
            Assert.Throws<FormatException>(() => sdk.SetCheatBuy("1"));
        }

        [Fact]
        public void RunSdkGettersGiveTheDevicesAnswerOrTheirFallback()
        {
            RunSdk sdk = StartGame().m_RunSdk;
            // With the default answers ExitGame is 0 and GetPopupOrder 1. Once cleared, each
            // getter shown returns its fallback, and a set answer overrides it again.
            Assert.Equal((0, 1), (sdk.ExitGame(), sdk.GetPopupOrder()));
            AndroidJavaObject.m_Answers.Clear();
            Assert.Equal((1, 0, 1, 1, 0, 1, 1, 1), (sdk.ExitGame(), sdk.GetPopupOrder(), sdk.GetPhoneType(), sdk.GetOneClickBuy(),
                sdk.GetExchange(), sdk.GetMoreGame(), sdk.GetShowNextMoto(), sdk.GetIsShowShopFlag()));
            Assert.Contains("赛车竞速", sdk.GetCompanyDesc());
            AndroidJavaObject.m_Answers["GetExchange"] = 1;
            AndroidJavaObject.m_Answers["GetCompanyDesc"] = "公司";
            Assert.Equal((1, "公司"), (sdk.GetExchange(), sdk.GetCompanyDesc()));
        }

        [Fact]
        public void AnExchangeAnswerGetsAPrompt()
        {
            RunSdk sdk = StartGame().m_RunSdk;
            // Exchange with no answer gets the failure prompt, and ExchangeBack with 1 gets the
            // success prompt.
            sdk.Exchange("CODE");
            Assert.Equal("兑换失败", Prompt);
            sdk.ExchangeBack("1");
            Assert.Equal("兑换成功", Prompt);
        }
    }
}
