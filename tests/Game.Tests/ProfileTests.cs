/*
 * Checks the player profile held by PlayerBase, LevelItem and MotoItem against the Saves key-value
 * store. Each test builds a fresh PlayerBase with an object initializer, calls the method under
 * test, and checks the fields. Where the method persists, it also checks the value saved under its
 * moto_ key. Items are stored as comma-separated strings, so a bike is compared as ID, state,
 * level and experience.
 */
using System;
using System.Collections.Generic;
using Xunit;

namespace Game.Tests
{
    public class ProfileTests : GameTest
    {
        [Fact]
        public void SavedValuesAreReadBackAndMissingKeysGiveTheDefault()
        {
            Saves.Save<int>("moto_test_int", 42);
            Saves.Save<string>("moto_test_str", "a,b");
            Assert.Equal(42, Saves.Get<int>("moto_test_int", 0));
            Assert.Equal("a,b", Saves.Get<string>("moto_test_str", ""));
            // A key that was never saved returns the default passed in, 7 here.
            Assert.Equal(7, Saves.Get<int>("moto_missing", 7));
        }

        [Fact]
        public void GoldIsFlooredAtZeroAndStaminaCappedOnlyForTypeZero()
        {
            PlayerBase player = new PlayerBase { m_nGold = 100, m_nPhysical = 18, m_nMaxPhyscil = 20 };
            // Negative amounts spend gold: 100 - 30 leaves 70. A further -500 would reach -430,
            // which is expected to be floored at 0.
            player.m_UseGold(-30);
            Assert.Equal(70, player.m_nGold);
            player.m_UseGold(-500);
            Assert.Equal(0, player.m_nGold);

            // With the default type the cap applies, so 18 + 5 is held at the maximum 20. Type 1
            // goes past the cap to 25, and -100 ends at 0 rather than going negative.
            player.UsePhysical(5);
            Assert.Equal(20, player.m_nPhysical);
            player.UsePhysical(5, 1);
            Assert.Equal(25, player.m_nPhysical);
            player.UsePhysical(-100);
            Assert.Equal(0, player.m_nPhysical);
        }

        /// <summary>
        /// Builds a player whose m_nChangerMapIndex is the selected level, with one LevelItem per
        /// (state, finish, rank) tuple. These tests use state 2 for a locked level and 0 for an
        /// open one.
        /// </summary>
        static PlayerBase Levels(int selected, params (int state, int finish, int rank)[] levels)
        {
            PlayerBase player = new PlayerBase { m_nChangerMapIndex = selected };
            foreach (var l in levels)
                player.m_lLevelItems.Add(new LevelItem { m_nState = l.state, m_nFinishFlag = l.finish, m_nRanking = l.rank });
            return player;
        }

        [Fact]
        public void IsOpenNextLevelUnlocksTheFirstLockedLevelAfterWonOnes()
        {
            // From index 0, levels 0 and 1 are won, so level 2 goes from 2 to 0. The walk stops
            // there and level 3 stays at 2.
            PlayerBase player = Levels(0, (0, 1, 1), (1, 1, 2), (2, 0, 0), (2, 0, 0));
            player.IsOpenNextLevel();
            Assert.Equal(new[] { 0, 1, 0, 2 }, player.m_lLevelItems.ConvertAll(l => l.m_nState));

            // a level not won ahead stops the walk
            player = Levels(0, (0, 1, 1), (0, 1, 5), (2, 0, 0));
            // Rank 5 with the finish flag set does not count as won here, so level 2 stays locked.
            player.IsOpenNextLevel();
            Assert.Equal(2, player.m_lLevelItems[2].m_nState);

            // nothing while an earlier level is still locked
            player = Levels(1, (2, 0, 0), (0, 1, 1), (2, 0, 0));
            player.IsOpenNextLevel();
            Assert.Equal(2, player.m_lLevelItems[2].m_nState);
        }

        [Fact]
        public void SetMoteLevelLevelsUpOnceWithTheSurplusAndStopsPastTheLastThreshold()
        {
            // Thresholds {100, 200} serve level 1 and level 2. Level 3 has none.
            MotoItem bike = new MotoItem { m_nID = 1, m_nLevel = 1, m_nExperience = 80, m_nTemplate = new MotoTemplate { m_nExp_Update = new[] { 100, 200 } } };
            PlayerBase player = new PlayerBase();
            player.m_lMotaItmes.Add(bike);

            // 80 + 50 = 130 reaches 100, giving level 2 with the 30 surplus. The bike is also
            // saved under moto_ite0.
            player.SetMoteLevel(50);
            Assert.Equal((2, 30), (bike.m_nLevel, bike.m_nExperience));
            Assert.Equal("1,0,2,30", Saves.Get<string>("moto_ite0", ""));
            // 30 + 10 = 40 is under 200, so only experience grows.
            player.SetMoteLevel(10);
            Assert.Equal((2, 40), (bike.m_nLevel, bike.m_nExperience));

            bike.m_nLevel = 3;
            // Past the last threshold, 500 experience changes neither level nor experience.
            player.SetMoteLevel(500);
            Assert.Equal((3, 40), (bike.m_nLevel, bike.m_nExperience));
        }

        [Fact]
        public void ItemsRoundTripThroughTheirStringsAndAWrongFieldCountChangesNothing()
        {
            MotoItem bike = new MotoItem();
            bike.Set(new MotoItem { m_nID = 3, m_nState = 2, m_nLevel = 4, m_nExperience = 55 }.ToString().Split(','));
            Assert.Equal("3,2,4,55", bike.ToString());
            // Three fields instead of the four that ToString writes leave the bike unchanged.
            bike.Set("9,9,9".Split(','));
            Assert.Equal("3,2,4,55", bike.ToString());

            LevelItem level = new LevelItem();
            level.m_Set("2,1,1,37,2".Split(','));
            Assert.Equal("2,1,1,37,2", level.ToString());
            // An empty string splits into one empty field, which also changes nothing.
            level.m_Set("".Split(','));
            Assert.Equal("2,1,1,37,2", level.ToString());
        }

        [Fact]
        public void LevelStarsAndWinFollowRankAndFinish()
        {
            // Rank 1 finished gives 5 stars, rank 3 unfinished gives 1, and rank 4 finished gives
            // 2. Rank 3 finished is a win, while rank 0 or an unset finish flag is not.
            Assert.Equal(5, new LevelItem { m_nRanking = 1, m_nFinishFlag = 1 }.m_GetStar());
            Assert.Equal(1, new LevelItem { m_nRanking = 3, m_nFinishFlag = 0 }.m_GetStar());
            Assert.Equal(2, new LevelItem { m_nRanking = 4, m_nFinishFlag = 1 }.m_GetStar());
            Assert.True(new LevelItem { m_nRanking = 3, m_nFinishFlag = 1 }.m_IsWin());
            Assert.False(new LevelItem { m_nRanking = 0, m_nFinishFlag = 1 }.m_IsWin());
            Assert.False(new LevelItem { m_nRanking = 1, m_nFinishFlag = 0 }.m_IsWin());
        }

        [Fact]
        public void StaminaComesBackOnePointPerWholePeriod()
        {
            int now = (int)(DateTime.Now - new DateTime(1970, 1, 1, 8, 0, 0)).TotalSeconds;
            // Three whole periods plus 100 seconds have passed, so 5 + 3 = 8 points, and the timer
            // restarts at the current time.
            PlayerBase player = new PlayerBase { m_nPhysical = 5, m_nMaxPhyscil = 20, m_nGetPhysiclTime = now - Comm.PHYSICL_ADD_TIME * 3 - 100 };
            player.UpDateEnergy();
            Assert.Equal(8, player.m_nPhysical);
            Assert.Equal(8, Saves.Get<int>("moto_currency_physical", 0));
            Assert.InRange(player.m_nGetPhysiclTime, now, now + 5);

            // at the cap nothing is added, but the timer restarts
            player = new PlayerBase { m_nPhysical = 20, m_nMaxPhyscil = 20, m_nGetPhysiclTime = now - Comm.PHYSICL_ADD_TIME * 2 };
            player.UpDateEnergy();
            Assert.Equal(20, player.m_nPhysical);
            Assert.InRange(player.m_nGetPhysiclTime, now, now + 5);
        }

        [Fact]
        public void WeaponsAndItemCountsAndGiftTimesAreSaved()
        {
            // A fresh profile reads an item count of 1 in slot 0. A second PlayerBase reads back
            // the purchase, equipped index, counts and gift value, so each is persisted rather
            // than kept only in the instance.
            PlayerBase player = new PlayerBase();
            player.m_ReadWeaponIsBuy();
            player.m_SetWeaponIsBuy(1, 2);
            player.m_SetWeaponEquip(2);
            player.ReadItemCount();
            Assert.Equal(1, player.m_nItemsCount[0]);
            player.m_nItemsCount[3] = 6;
            player.SaveItemCount();
            player.m_nGetFreeGift = 11;
            player.SaveGiftInfo();

            PlayerBase again = new PlayerBase();
            again.m_ReadWeaponIsBuy();
            again.ReadItemCount();
            again.ReadGiftInfo();
            Assert.Equal(1, again.m_WeaponIsBuy[2]);
            Assert.Equal(2, Saves.Get<int>("moto_weapon_index", 19));
            Assert.Equal(6, again.m_nItemsCount[3]);
            Assert.Equal(11, again.m_nGetFreeGift);
        }
    }
}
