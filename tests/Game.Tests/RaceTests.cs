/*
 * Drives whole races through the running game and checks Scene, Car and the saved profile
 * afterwards. StartRace starts the game, opens the map and clicks a level with the hand pointer.
 * It keeps the Client in the static s_Client, which ReviveWin and the tests read, and each call
 * replaces it. Time advances only through Step, Hold and Press, while host answers are faked
 * through AndroidJavaObject.m_Answers. Tests that call Car methods directly first set m_bIsPase so
 * frame updates do not move the truck between calls.
 */
using System.Collections;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class RaceTests : GameTest
    {
        static Client s_Client;

        static Scene StartRace(int level)
        {
            s_Client = StartGame();
            s_Client.ShowMapWindow();
            ClickWithHand("MapPanel/Level" + level);
            // m_SceneWin exists only after an unlocked level was clicked; for a locked one it
            // stays null.
            return s_Client.m_SceneWin.m_Scene;
        }

        /// <summary>
        /// GameObject.Find returns only active objects, so RevivePanel must be active, and
        /// visibility is read from its inner Panel.
        /// </summary>
        static GameObject ReviveWin { get { return GameObject.Find("RevivePanel").transform.Find("Panel").gameObject; } }

        [Fact]
        public void ARaceFromTheMapRunsToItsEndAndUnlocksTheNextLevelWithTheRewardsSaved()
        {
            Scene scene = StartRace(0);
            // This race sets GetPopupOrder to 0 and ends with no revive window. The revive tests
            // leave the answer unset and see the window appear.
            AndroidJavaObject.m_Answers["GetPopupOrder"] = 0;
            Assert.False(s_Client.m_LoadWin.activeSelf);
            Assert.True(Singleton<KBDController>.Instance.isOnPlay);
            // After 310 frames the race is over. Level 0 is saved as won, and level 1 gets the
            // same string the survival test writes to make it playable. 100 gold is saved, the
            // bike reaches 60 experience, and level 1 loses its lock.
            Step(310);

            Assert.False(ReviveWin.activeSelf);
            Assert.NotNull(GameObject.Find("MapPanel"));
            Assert.True(s_Client.m_SceneWin == null);
            Assert.Equal("1,0,1,10,1", Saves.Get<string>("moto_levelItem0", ""));
            Assert.Equal("2,0,0,0,0", Saves.Get<string>("moto_levelItem1", ""));
            Assert.Equal(100, Saves.Get<int>("moto_currency_gold", 0));
            Assert.Equal("1,0,1,60", Saves.Get<string>("moto_ite0", ""));
            Assert.False(GameObject.Find("MapPanel/Level1").transform.Find("lock").gameObject.activeSelf);
        }

        [Fact]
        public void ALockedLevelIsRefused()
        {
            Client client = StartGame();
            client.ShowMapWindow();
            Step();
            ClickWithHand("MapPanel/Level1");
            // The refusal is only a prompt: no race window is created and the map stays open.
            Assert.Equal("关卡未解锁", Prompt);
            Assert.True(client.m_SceneWin == null);
            Assert.NotNull(GameObject.Find("MapPanel"));
        }

        [Fact]
        public void TheBikeRidesAndSteersAndATruckFollowsItsLane()
        {
            Scene scene = StartRace(0);
            Car truck = scene.m_CarList[0];
            Vector3 truckStart = truck.m_Obj.transform.position;
            Vector3 bikeStart = scene.m_MyMoto.m_Obj.transform.position;
            // Thirty frames of steering left keep the truck in its lane at x = -6, 9 to 11 further
            // on. The bike covers 30 to 32 forward and 8 to 10 left, a tenth of the path bar, in
            // third place.
            Hold(KeyCode.LeftArrow, 30);

            Assert.Equal(CarState.STATUS.WALK, truck.m_eStatus);
            Assert.Equal(-6f, truck.m_Obj.transform.position.x, 3);
            Assert.InRange(truck.m_Obj.transform.position.z - truckStart.z, 9f, 11f);
            Vector3 bike = scene.m_MyMoto.m_Obj.transform.position;
            Assert.InRange(bike.z - bikeStart.z, 30f, 32f);
            Assert.InRange(bikeStart.x - bike.x, 8f, 10f);
            Assert.InRange(GameObject.Find("PathLenghtBar/PathLenght").GetComponent<UISprite>().fillAmount, 0.1f, 0.11f);
            Assert.Equal(3, scene.m_nRank);

            // nitrogen through the remote's released down arrow
            Press(KeyCode.DownArrow);
            // Releasing down gives about three seconds of nitrogen. The next 30 frames cover 36 to
            // 38, against 30 to 32 before.
            Assert.InRange(scene.m_MyMoto.m_nNitrogenTime, 2.9f, 3f);
            float z = bike.z;
            Step(30);
            Assert.InRange(scene.m_MyMoto.m_Obj.transform.position.z - z, 36f, 38f);
        }

        [Fact]
        public void ATruckWrapsAtTheEndOfItsLaneOnEitherRoadDirection()
        {
            s_Client = StartGame();
            // a truck born at the last waypoint
            s_Client.m_RoadTemplateManager.m_GetTemplate(1).m_nCar_Birth_Pos[0][0] = 20;
            s_Client.ShowMapWindow();
            ClickWithHand("MapPanel/Level0");
            Car car = s_Client.m_SceneWin.m_Scene.m_CarList[0];
            Step(2);
            Assert.Equal(CarState.STATUS.WALK, car.m_eStatus);

            // a reverse road: past waypoint 1 the truck heads for waypoint 0, then for the last one
            s_Client.m_SceneWin.m_bIsPase = true;
            car.m_nRoadDir = -1;
            car.m_nCurrentPos = 0;
            car.m_nCurrentSpeed = 10;
            car.m_Obj.transform.position = car.m_PathList[1];
            car.m_Forward(1);
            Assert.Equal(40f, car.m_Obj.transform.position.z, 3);
            car.m_Forward(5);
            Assert.Equal(car.m_PathList.Length - 2, car.m_nCurrentPos);
            Assert.Equal(90f, car.m_Obj.transform.position.z, 3);
        }

        [Fact]
        public void TheMissileEjectsTheNearestBreachTruckInRangeWhichThenDies()
        {
            Scene scene = StartRace(0);
            AndroidJavaObject.m_Answers["GetPopupOrder"] = 0;
            Car plain = scene.m_CarList[0], breach = scene.m_CarList[1];
            Assert.Equal(new[] { breach }, scene.m_BreachCarList.ToArray());
            // a truck without m_nBreach right ahead, the breach truck out of range
            plain.m_Obj.transform.position = scene.m_MyMoto.m_Obj.transform.position + new Vector3(0, 0, 20);
            // Neither truck is ejected: the plain truck 20 ahead is not in m_BreachCarList, and
            // the breach truck is still out of range.
            Press(KeyCode.Alpha1);
            Assert.Equal(CarState.STATUS.WALK, plain.m_eStatus);
            Assert.Equal(CarState.STATUS.WALK, breach.m_eStatus);
            Assert.Equal(0, scene.m_nKill_Num);

            Step(100);
            // After 100 frames the breach truck is in range, and the up arrow fires too.
            Press(KeyCode.UpArrow);
            Assert.Equal(CarState.STATUS.EJECT, breach.m_eStatus);
            Assert.Equal(1, scene.m_nKill_Num);
            GameObject obj = breach.m_Obj;
            Step(10);
            Assert.True(obj.transform.position.y > 1);

            Step(85);
            Assert.Equal(CarState.STATUS.DEATH, breach.m_eStatus);
            Assert.Null(breach.m_Obj);
            // Unity's overloaded == reports the destroyed object as null, while the Car's own
            // reference is cleared outright.
            Assert.True(obj == null);
            Press(KeyCode.Alpha1);
            // With the only breach truck dead, another missile adds no kill.
            Assert.Equal(1, scene.m_nKill_Num);
        }

        [Fact]
        public void TheReviveComesAtSeventyPercentBehindTheThirdPlaceAndItsCloseResumes()
        {
            Scene scene = StartRace(0);
            // The window appears between frames 205 and 215 with Rank shown, not Kill. The scene
            // is paused and the hand is shown for clicking.
            Step(205);
            Assert.False(ReviveWin.activeSelf);
            Step(10);
            Assert.True(ReviveWin.activeSelf);
            Assert.True(ReviveWin.transform.Find("Rank").gameObject.activeSelf);
            Assert.False(ReviveWin.transform.Find("Kill").gameObject.activeSelf);
            Assert.True(s_Client.m_SceneWin.m_bIsPase);
            Assert.True(Hand.gameObject.activeSelf);
            float z = scene.m_MyMoto.m_Obj.transform.position.z;
            Step(10);
            Assert.Equal(z, scene.m_MyMoto.m_Obj.transform.position.z);

            // Close hides the window, unpauses and returns input to race mode, so the bike moves
            // on.
            ClickWithHand("Panel/Close");
            Assert.False(ReviveWin.activeSelf);
            Assert.False(s_Client.m_SceneWin.m_bIsPase);
            Assert.True(Singleton<KBDController>.Instance.isOnPlay);
            Assert.True(scene.m_MyMoto.m_Obj.transform.position.z > z);
        }

        [Fact]
        public void TheSurvivalReviveComesForTooFewKillsOnlyOnce()
        {
            StartGame();
            // Written before StartRace opens the map, so the survival level is clickable.
            Saves.Save<string>("moto_levelItem1", "2,0,0,0,0");
            Scene scene = StartRace(1);
            Step(215);
            Assert.True(ReviveWin.activeSelf);
            Assert.True(ReviveWin.transform.Find("Kill").gameObject.activeSelf);
            Assert.True(scene.m_bKOJustOnce);
            s_Client.m_ReviveWin.Close();

            // Pushing the path bar to 80 percent after Close does not pause again, so this revive
            // is offered once.
            GetRoadLenght.Instance().m_Init(scene.m_Template);
            GetRoadLenght.Instance().m_SetFillAnount(scene.m_Template.m_nDistance * 0.8f);
            Assert.False(s_Client.m_SceneWin.m_bIsPase);
        }

        [Fact]
        public void LeavingTheRaceReturnsToTheMainWindowWithTheSceneReleased()
        {
            Scene scene = StartRace(0);
            GameObject map = s_Client.m_MapObj;
            // Escape leaves for the main window, destroys the map object, clears m_MapObj, ends
            // race input and adds no gold.
            Press(KeyCode.Escape);
            Assert.NotNull(GameObject.Find("MainPanel"));
            Assert.True(map == null);
            Assert.Null(s_Client.m_MapObj);
            Assert.False(Singleton<KBDController>.Instance.isOnPlay);
            Assert.True(Hand.gameObject.activeSelf);
            Assert.Equal(0, Saves.Get<int>("moto_currency_gold", 0));
        }

        [Fact]
        public void TruckCallsBoostSlowRestoreStopAndFindTheGround()
        {
            Scene scene = StartRace(0);
            // Two frames set the race up. The pause then limits Update to the explicit calls.
            Step(2);
            s_Client.m_SceneWin.m_bIsPase = true;
            Car car = scene.m_CarList[0];
            // Flag 1 puts m_nSpeed in 14 to 18, and a slow request while boosted is ignored.
            car.m_SpeedFlag(1);
            Assert.Equal(1, car.m_nSpeedFlag);
            Assert.InRange(car.m_nSpeed, 14f, 18f);
            car.m_SpeedFlag(-1);
            Assert.Equal(1, car.m_nSpeedFlag);

            // Starting 0.5 below m_nSpeed, 0.25 seconds adds 0.25. The next 0.5 would overshoot by
            // 0.25 but lands exactly on m_nSpeed, clears the flag and uses up m_nAddSpeedCount.
            scene.m_nAddSpeedCount = 1;
            car.m_nCurrentSpeed = car.m_nSpeed - 0.5f;
            car.Update(0.25f);
            Assert.Equal(1, car.m_nSpeedFlag);
            Assert.Equal(car.m_nSpeed - 0.25f, car.m_nCurrentSpeed, 3);
            car.Update(0.5f);
            Assert.Equal((0, car.m_nSpeed, 0), (car.m_nSpeedFlag, car.m_nCurrentSpeed, scene.m_nAddSpeedCount));

            // Slowing sets m_nSpeed to 15, and two seconds bring 16 down to 15 with the flag
            // cleared. Flag 2 then sets m_nSpeed to 10 with the flag at 0.
            car.m_SpeedFlag(-1);
            Assert.Equal((-1, 15f), (car.m_nSpeedFlag, car.m_nSpeed));
            car.m_nCurrentSpeed = 16;
            car.Update(2);
            Assert.Equal((0, 15f), (car.m_nSpeedFlag, car.m_nCurrentSpeed));
            car.m_SpeedFlag(2);
            Assert.Equal((0, 10f), (car.m_nSpeedFlag, car.m_nSpeed));

            // At its road position m_Ground gives a height of -0.73; at (100, 0, 100) it gives
            // -10.
            car.m_Ground();
            Assert.Equal(-0.73f, car.m_nHeight, 3);
            car.m_Obj.transform.position = new Vector3(100, 0, 100);
            car.m_Ground();
            Assert.Equal(-10f, car.m_nHeight);

            // A running shake shows that stopping also disables the truck's iTween component.
            iTween.ShakePosition(car.m_Obj, new Hashtable { { "amount", Vector3.one }, { "time", 1f } });
            car.m_ChangeToStop();
            Assert.Equal(CarState.STATUS.STOP, car.m_eStatus);
            Assert.False(car.m_Obj.GetComponent<iTween>().enabled);
        }
    }
}
