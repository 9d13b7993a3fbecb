/*
 * Plays the map flows through the whole game scene by tap, key and drag, and reads the results
 * from the screen dump and from the server's record of the player. Most tests build a veteran
 * whose saved values are set on the server before the village loads. Keys are sent one at a time,
 * with frames in between for each step to finish. ToRegion opens the map and then the region
 * behind the port icon. The tutorial tests start from a new player and use Restart so that the
 * client loads values changed on the server.
 */
using System;
using System.Collections.Generic;
using system.storage;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The stage and region maps, the mission window, the battle, the stage slots and the tutorial,
    /// from GameScene against the server stand-in.
    /// </summary>
    [Collection("Game")]
    public class JobsMapTests
    {
        /// <summary>
        /// The moves that win mission 7 (three enemies, the chest) from its start.
        /// </summary>
        private const string Mission7 = "right right right down down down down right right down down down down right down down "
                                        + "right right right right up up up up up";

        /// <summary>
        /// A player past the tutorial, in the village, the saved values set first.
        /// </summary>
        private static Play Veteran(params int[] items)
        {
            var play = new Play();
            play.Village(player =>
            {
                // Items come as id and value pairs, so Veteran(14, 10) sets saved value 14 to 10.
                // An odd count throws on the missing value.
                for (var i = 0; i < items.Length; i += 2)
                    player[items[i]] = items[i + 1];
            });
            return play;
        }

        private static void Keys(Play play, string moves)
        {
            // Moves are split on single spaces, so the string must not hold doubled or trailing
            // spaces.
            foreach (var key in moves.Split(' '))
            {
                play.Run("key " + key);
                // Forty frames after each key let the step, and anything it sets off, play out
                // before the next key is sent.
                play.Run("frames 40");
            }
        }

        private static void ToRegion(Play play)
        {
            // Both taps need the village footer on screen.
            play.Tap("ui.nav.map");
            play.Tap("mission.map.icon.port.normal");
        }

        [Fact]
        public void J07_ALockedStageIsRestoredAndItsRegionOpens()
        {
            using (var play = Veteran(14, 10))
            {
                play.Tap("ui.nav.map");
                // With value 14 at 10, the lock is the one that can be unlocked, and the window
                // lists fragment f9.
                play.Tap("mission.map.lock.canunlock");
                Assert.Contains("mission.fragments.s11.f9", play.Dump);
                play.Tap("Restore");
                // Restoring takes value 14 to 0 and sets value 11 to 1. The map then has up to 300
                // frames to show the stage's background.
                play.Until("mission.map.back.s11", 300);

                Assert.Equal(1, play.Player[11]);
                Assert.Equal(0, play.Player[14]);
                Assert.Contains("Jungle Patrol", play.Dump);
                play.Tap("ui.nav.map");
                Assert.Contains("mission.map.icon.jungle.normal", play.Dump);
            }
        }

        [Fact]
        public void ALockedStageShortOfFragmentsShowsWhereToGetThem()
        {
            using (var play = Veteran(14, 4))
            {
                play.Tap("ui.nav.map");
                // With value 14 at only 4, the plain locked lock is shown instead.
                play.Tap("mission.map.lock.locked");
                Assert.Contains("mission.fragments.s11.back", play.Dump);
                // Splitting on the prefix and subtracting one counts its occurrences, which gives
                // one per fragment held: 4 here.
                Assert.Equal(4, play.Dump.Split("mission.fragments.s11.f").Length - 1);
                play.Tap("Restore");

                // Restore without enough fragments opens the where-to-get window instead, and
                // value 11 stays 0.
                Assert.Contains("\"Where to get:\"", play.Dump);
                Assert.Contains("\"Coast Patrol\"", play.Dump);
                Assert.Equal(0, play.Player[11]);
            }
        }

        [Fact]
        public void J08_TheRegionMarksDoneMissionsAndTheMissionWindowStartsOne()
        {
            using (var play = Veteran())
            {
                ToRegion(play);
                // In the region, a check mark marks a mission already done.
                Assert.Contains("mission.marker.check", play.Dump);
                Assert.Contains("\"Fort Ruins\"", play.Dump);
                play.Tap("mission.marker.quest.normal");
                Assert.Contains("\"Tasks\"", play.Dump);
                Assert.Contains("mission.goal.save", play.Dump);
                Assert.Contains("\"150-200\"", play.Dump);

                // Once the battle hero appears, value 1 reads 25.
                play.Tap("Start");
                play.Until("coregame.player.hat", 300);
                Assert.Equal(25, play.Player[1]);
            }
        }

        [Fact]
        public void AMissionShortOfFoodOffersFoodInsteadOfStarting()
        {
            using (var play = Veteran(1, 2))
            {
                ToRegion(play);
                play.Tap("mission.marker.quest.normal");
                play.Tap("Start");

                // With value 1 at 2, Start opens the food offer, no battle starts and value 1 is
                // unchanged.
                Assert.Contains("\"Buy food\"", play.Dump);
                Assert.DoesNotContain("coregame.player.hat", play.Dump);
                Assert.Equal(2, play.Player[1]);
            }
        }

        [Fact]
        public void J09_TheBattleIsPlayedByKeysStickAndSkillAndWon()
        {
            using (var play = Veteran())
            {
                // The team is set in local storage before the mission opens.
                LocalStorage.Team.Set(new List<int> {50});
                ToRegion(play);
                play.Tap("mission.marker.patrol.normal");
                play.Tap("Start");
                play.Until("coregame.player.hat", 300);
                Assert.Contains("coregame.tile.closed.sea01", play.Dump);

                play.Tap("ui.frame.ability");
                play.Run("frames 40");
                Assert.Contains("\"-9\"", play.Dump);
                Assert.Contains("\"2\"", play.Dump);
                // The drag runs from 225,369 up to 225,250. Zoom is then toggled in and out, and
                // while zoomed in the hero is drawn at 48 by 48.
                play.Run("drag 225 369 225 250");
                play.Run("frames 40");
                play.Tap("coregame.zoom");
                play.Run("frames 60");
                Assert.Matches(@"coregame\.player\.hat \d+,\d+,48,48", play.Dump);
                play.Tap("coregame.zoom");
                // This key route wins the mission, and the counter then reads 4/4.
                Keys(play, "up up up left left left down down down up up up up up up up right right right right right right right");
                Assert.Contains("\"4/4\"", play.Dump);

                play.Tap("ui.nav.map");
                // Going to the map brings up the victory screen, after which value 3 is at least
                // 240.
                play.Until("Victory!", 300);
                Assert.True(play.Player[3] >= 240);
            }
        }

        [Fact]
        public void AFallenHeroEndsInDefeatAndMapGoesBackToTheRegion()
        {
            using (var play = Veteran())
            {
                ToRegion(play);
                play.Tap("mission.marker.patrol.normal");
                play.Tap("Start");
                play.Until("coregame.player.hat", 300);
                // This key route ends with the hero fallen and the Defeat screen shown.
                Keys(play, "left left down down down down down down down down down down down down down down");
                play.Until("Defeat", 300);

                // Map on the defeat screen goes back to the region of stage 4, and value 3 reads
                // 200.
                play.Tap("Map");
                Assert.Contains("mission.map.back.s4", play.Dump);
                Assert.Equal(200, play.Player[3]);
            }
        }

        [Fact]
        public void J10_ASlotCountsDownIsAcceleratedAndStarts()
        {
            using (var play = Veteran())
            {
                // The slot's refill is set ten minutes ahead on the server, and Restart makes the
                // client load it. The slot then shows a timer, with its button drawn at half
                // alpha.
                play.Player.SlotRefill[15] = DateTime.UtcNow.AddSeconds(600);
                play.Restart();
                play.Until("ui.nav.map");
                ToRegion(play);
                Assert.Contains("mission.slot.timer", play.Dump);
                Assert.Contains("btn mission.slot.easy a=0.50", play.Dump);

                play.Tap("mission.slot.easy");
                Assert.Contains("\"New mission in\"", play.Dump);
                // After Hurry up, value 2 reads 5, and starting the mission then leaves value 1 at
                // 27.
                play.Tap("Hurry up");
                play.Until("Start", 300);
                Assert.Equal(5, play.Player[2]);

                play.Tap("Start");
                play.Until("coregame.player.hat", 300);
                Assert.Equal(27, play.Player[1]);
            }
        }

        [Fact]
        public void J19_TheFirstRunPlaysMission5ThenWalksToMission7()
        {
            using (var play = new Play())
            {
                // A new player begins in the tutorial battle, and a bubble tap moves the story on
                // between the key runs.
                play.Until("coregame.player.hat");
                play.Tap("ui.area.bubble");
                Keys(play, "right right");
                play.Tap("ui.area.bubble");
                Keys(play, "right right right right");
                play.Tap("ui.area.bubble");
                play.Tap("ui.nav.map");
                play.Until("ui.nav.team", 300);

                play.Tap("ui.area.bubble");
                // An arrow must be showing before each of the three taps. Once the mission window
                // opens, the arrow is gone and value 5 is still 0.
                foreach (var button in new[] {"ui.nav.map", "mission.map.icon.port.normal", "mission.marker.story.normal"})
                {
                    Assert.Contains("ui.tutor.arrow", play.Dump);
                    play.Tap(button);
                }
                Assert.Contains("\"Smugglers' Cove\"", play.Dump);
                Assert.DoesNotContain("ui.tutor.arrow", play.Dump);
                Assert.Equal(0, play.Player[5]);
            }
        }

        [Fact]
        public void TheTutorialResumesOnTheMapAfterMission7AndIsSkippedOnceBuilt()
        {
            using (var play = new Play())
            {
                play.Until("coregame.player.hat");
                // Setting value 7 and restarting resumes the tutorial on the map stage rather than
                // in the village.
                play.Player[7] = 1;
                play.Restart();
                play.Until("ui.area.bubble");
                Assert.Contains("mission.map.back.stage", play.Dump);
                play.Tap("ui.area.bubble");
                Assert.Contains("ui.tutor.arrow", play.Dump);

                // With value 29 also set, start-up skips the tutorial: the village shows, with no
                // black shade over it.
                play.Player[29] = 1;
                play.Restart();
                play.Until("ui.nav.map");
                Assert.Contains("village.", play.Dump);
                Assert.DoesNotContain("ui.shade.black50", play.Dump);
            }
        }

        [Fact]
        public void AfterMission7TheScenarioWaitsForTheVillageButtonBehindTheVictoryMap()
        {
            using (var play = Veteran())
            {
                ToRegion(play);
                play.Tap("mission.marker.story.normal");
                play.Tap("Start");
                play.Until("coregame.player.hat", 300);
                // The fixed route wins mission 7. The map button then leads to the victory screen,
                // where the scenario's bubble shows but no arrow yet.
                Keys(play, Mission7);
                play.Tap("ui.nav.map");
                play.Until("ui.area.bubble", 300);
                play.Tap("ui.area.bubble");
                Assert.DoesNotContain("ui.tutor.arrow", play.Dump);

                // Only after Map does the arrow appear, and the fort leads on to building 29's
                // window.
                play.Tap("Map");
                Assert.Contains("ui.tutor.arrow", play.Dump);
                play.Tap("ui.nav.fort");
                play.Tap("village.col._29._1.large");
                Assert.Contains("\"Building\"", play.Dump);
            }
        }
    }
}
