/*
 * Each test resets the scene and loads the shipped library, then feeds userInfo JSON through
 * Update and reads the resulting GameState props. The props are reactive: values such as
 * CheckOkAuto's result or a level's reject change after a later Update without being fetched
 * again. Some timers change only when BaseProp.Tick runs. Type ids here refer to library items: 3
 * is gold, 6 serves as the player-level item, 29 is a building, 15 is a stage slot.
 */
using System.Collections.Generic;
using System.Linq;
using Stubs;
using library.root;
using state;
using state.checker;
using state.items;
using state.utils;
using state.wheretoget;
using ui.x.prop;
using Xunit;
using static Game.Tests.Scene;

namespace Game.Tests
{
    /// <summary>
    /// The shipped library and the player's state as the server's userInfo sets it.
    /// </summary>
    [Collection("Game")]
    public class StateTests
    {
        public StateTests()
        {
            New();
            Library();
        }

        [Fact]
        public void LibraryHoldsTheItemsTheGameNames()
        {
            Assert.True(GameState.LibInit);
            Assert.IsType<SResource>(GameState.OfTypeId(2));
            Assert.IsType<SResource>(GameState.OfTypeId(3));
            Assert.IsType<SResource>(GameState.OfTypeId(6));
            Assert.Equal(4, GameState.OfTypeId<SMission>(5).LibItem.StageId);
            Assert.NotNull(GameState.OfTypeId<SMission>(7));
            // Lists every collection in the library, so adding one changes this expected order.
            Assert.Equal(new[] {12, 27, 29, 31}, GameState.ListAll<SCollection>().Select(c => c.TypeId));
            Assert.Equal(10, GameState.OfTypeId<SStage>(11).LibItem.UnlockCost[0].Amount);
            var hero = GameState.ListAll<SHero>().First();
            Assert.Equal(3, hero.Skills.Count);
            Assert.NotNull(hero.Tier.TierResource);
            Assert.Equal(-1, GameState.UserProfile.ClanId);
            // OfTypeId throws rather than returning null for an id the library lacks.
            Assert.Throws<KeyNotFoundException>(() => GameState.OfTypeId(9999));
        }

        [Fact]
        public void PropsFollowTheServersUserInfo()
        {
            var gold = GameState.OfTypeId(3);
            var building = GameState.OfTypeId<SCollection>(29);
            var slot = GameState.OfTypeId<SStageSlot>(15);
            var shown = new List<string>();
            // MapAction records the formatted value at once ("0") and again on each change
            // ("250"), which gives the two entries checked below.
            gold.ValueFormatted.MapAction(v => shown.Add(v.Translation));

            Update("{\"name\":\"Anne\",\"items\":{\"3\":250,\"29\":2},\"slots\":{\"15\":{\"secondsToRefill\":2,\"difficulty\":3}}}");

            Assert.Equal(new[] {"0", "250"}, shown);
            Assert.Equal("Anne", GameState.Name.Get());
            // The asset key is built from collection 29 and its level of 2 set by the update.
            Assert.Equal("village.col._29._2.large", building.AssetKeyLarge.Get());
            Assert.Equal(3, slot.Difficulty.Get());
            // SecondsToRefill moves only on BaseProp.Tick. After 180 host frames it is below zero,
            // so it counts down without stopping at 0.
            BaseProp.Tick();
            Assert.Equal(2, slot.SecondsToRefill.Get());
            Host.Frames(180);
            BaseProp.Tick();
            Assert.True(slot.SecondsToRefill.Get() < 0);
        }

        [Fact]
        public void CostsAndRequirementsRejectWhatIsMissing()
        {
            var cost = new List<CostItem> {new CostItem(3, 100), new CostItem(44, 2)};
            // With none of either item both entries are rejected; the returned value turns true by
            // itself once Update supplies them.
            var ok = CostChecker.CheckOkAuto(cost);
            Assert.False(ok.Get());
            Assert.Equal(new[] {3, 44}, CostChecker.AsValue(cost).Where(r => r.Rejected).Select(r => r.Item.TypeId));

            Update("{\"items\":{\"3\":100,\"44\":2}}");
            Assert.True(ok.Get());
            Assert.True(CostChecker.CheckOk(cost));

            // Level 2 of building 29 costs 200 gold and 2 of item 44, and needs player level 2.
            var building = GameState.OfTypeId<SCollection>(29).LevelInfo;
            Update("{\"items\":{\"29\":1,\"6\":1}}");
            Assert.True(building.IsNextLevelRejected.Get());
            // The main reject is the level requirement, item 6 with 2 needed, while the player
            // holds 1.
            Assert.Equal(6, building.NextLevelMainReject.Get().Item.TypeId);
            Assert.Equal(2, building.NextLevelMainReject.Get().Needed.GetSingleValue());

            Update("{\"items\":{\"6\":2,\"3\":200}}");
            Assert.False(building.IsNextLevelRejected.Get());
            Assert.Null(building.NextLevelMainReject.Get());

            // At level 5, the maximum, nothing is rejected and the next-level cost is empty.
            Update("{\"items\":{\"29\":5}}");
            Assert.True(building.IsMaxLevel.Get());
            Assert.False(building.IsNextLevelRejected.Get());
            Assert.Null(building.NextLevelMainReject.Get());
            Assert.Empty(building.NextLevelCost.Get());
        }

        [Fact]
        public void MissionFinderOrdersPlayableMissionsByReward()
        {
            // Missions 8 and 9 need mission 7 done; 9 is repeatable and pays gold too.
            Assert.DoesNotContain(MissionFinder.FindRelevantMissions(3, 5), m => m.TypeId == 8 || m.TypeId == 9);

            Update("{\"items\":{\"7\":1,\"4\":1}}");
            // The first argument picks gold as the reward and the second caps the count: with a
            // cap of 2 only the top two, 8 and 7, remain.
            var gold = MissionFinder.FindRelevantMissions(3, 5).Select(m => m.TypeId).ToList();
            Assert.Equal(new[] {8, 7, 9, 5}, gold);
            Assert.Equal(new[] {8, 7}, MissionFinder.FindRelevantMissions(3, 2).Select(m => m.TypeId));

            // Repeatable ones only: the open mission 9, slot 15 holding it, then 17 on the locked stage 11.
            Update("{\"items\":{\"15\":9}}");
            // The closed variant also returns slot 15, which holds mission 9, and mission 17 on a
            // locked stage.
            var closed = MissionFinder.FindRelevantMissionsWithClosed(3, 5).Select(m => m.TypeId).ToList();
            Assert.Equal(new[] {9, 15, 17}, closed);
        }

        [Fact]
        public void PlayerLevelsInfoTellsALevelUp()
        {
            Update("{\"items\":{\"6\":2}}");
            // The first call stores level 2 as the baseline, so its result is ignored. It returns
            // true only when the stored level rises, and a repeat call gives false.
            PlayerLevelsInfo.SetAndCheckPlayerLevel();
            Assert.False(PlayerLevelsInfo.SetAndCheckPlayerLevel());

            Update("{\"items\":{\"6\":3}}");
            Assert.True(PlayerLevelsInfo.SetAndCheckPlayerLevel());
            Assert.False(PlayerLevelsInfo.SetAndCheckPlayerLevel());
        }
    }
}
