/*
 * Drives CoreEngine across the small map below and compares what it asks the recording renderer to
 * draw, call by call. Start builds the engine and runs two host frames so the intro reaches its
 * first wait. Play then feeds inputs and returns only the calls those inputs caused. The skill
 * list is handed to the engine itself, so a test can read a skill's remaining uses after playing
 * it.
 */
using System.Collections.Generic;
using System.Linq;
using coregame.engine;
using coregame.engine.skill;
using Stubs;
using ui.layout.core;
using utils.SimpleJSON;
using Xunit;
using static Game.Tests.Scene;

namespace Game.Tests
{
    /// <summary>
    /// The battle's rules, played with the real wait for input on this map: hero 0 at 0,0 (20
    /// health, armor 1, damage 10), a chick (1) next to it, a shark (2) that kills in one blow,
    /// a potion (3), a trap (4) right below the hero and a chest (5) to collect.
    /// </summary>
    [Collection("Game")]
    public class EngineTests
    {
        /// <summary>
        /// Rows run y from 0 to 2 and columns x from 0 to 4, so the # wall sits at 1,1 and the hero
        /// starts in the top left corner. One destroy and one collect meet the two goals.
        /// </summary>
        private const string Map = @"{
            ""legend"": {
                ""."": {""passable"": true, ""base"": ""coregame.tile.open.sea01"", ""fog"": ""coregame.tile.closed.sea01""},
                ""#"": {""passable"": false, ""base"": ""coregame.tile.wall"", ""fog"": ""coregame.tile.closed.sea02""}},
            ""rows"": [""....."", "".#..."", "".....""],
            ""hero"": {""x"": 0, ""y"": 0, ""health"": 20, ""armor"": 1, ""damage"": 10},
            ""enemies"": [
                {""x"": 1, ""y"": 0, ""asset"": ""coregame.enemy.small.chick"", ""health"": 10, ""armor"": 0, ""damage"": 3,
                 ""reward"": {""typeId"": 3, ""amount"": 2}},
                {""x"": 4, ""y"": 2, ""asset"": ""coregame.enemy.small.shark"", ""health"": 30, ""armor"": 2, ""damage"": 30,
                 ""reward"": {""typeId"": 3, ""amount"": 1}}],
            ""potions"": [{""x"": 0, ""y"": 2, ""value"": 5}],
            ""traps"": [{""x"": 0, ""y"": 1, ""damage"": 4}],
            ""items"": [{""x"": 4, ""y"": 0, ""asset"": ""coregame.tile.chest"", ""goal"": ""collect""}],
            ""goals"": [{""kind"": ""destroy"", ""count"": 1}, {""kind"": ""collect"", ""count"": 1}]}";

        private readonly EngineRecorder _renderer;
        /// <summary>
        /// Each skill starts with one use. The engine gets these very objects, which is why a test
        /// can read Amount after a use and find 0.
        /// </summary>
        private readonly List<SkillState> _skills = new[]
            {
                SkillType.Kidd, SkillType.Heal, SkillType.DetectMines, SkillType.Napalm
            }.Select(t => new SkillState(t, 1)).ToList();
        private CoreEngine _engine;

        /// <summary>
        /// xUnit builds a new instance for every test, so this runs before each one. The Game
        /// collection keeps these tests from running in parallel with the others that share its
        /// static state.
        /// </summary>
        public EngineTests()
        {
            New();
            Library();
            _renderer = new EngineRecorder();
        }

        private void Start(int missionId = 1)
        {
            _engine = new CoreEngine(_renderer, missionId, JSON.Parse(Map), _skills);
            _engine.Start();
            // Two frames let the intro finish, so Calls ends with its first Wait.
            Host.Frames(2);
        }

        /// <summary>
        /// The calls each input makes, the input's frame and the next wait's.
        /// </summary>
        private List<string> Play(params string[] inputs)
        {
            // Clearing first makes the returned list hold only these inputs' calls. It is the
            // recorder's own list, so the next Play clears it again.
            _renderer.Calls.Clear();
            foreach (var input in inputs)
            {
                // The word complete stands for the player confirming the end of the mission.
                if (input == "complete")
                {
                    _renderer.Complete.Value = true;
                    Host.Frame();
                }
                else if (input is "up" or "down" or "left" or "right")
                {
                    // A held direction key is one step, or a strike when an enemy is there. The
                    // shared frame below lets the turn finish.
                    Host.HoldKey(input);
                }
                else
                {
                    // Any other input names a skill by its type, and Single throws if no skill
                    // matches.
                    _renderer.UseSkillClick(_skills.Single(s => s.Type.ToString() == input));
                    Host.Frame();
                }
                // One more frame per input lets the engine reach the next Wait before the next
                // input is sent.
                Host.Frame();
            }
            return _renderer.Calls;
        }

        [Fact]
        public void TheIntroShowsTheFieldTheFogAroundTheHeroAndTheObjectsButTraps()
        {
            Start();
            // The fog around 0,0 is clipped to the map, so of its 3x3 block only 0,0, 1,0, 0,1 and
            // 1,1 exist. The trap, object 4, is not shown.
            Assert.Equal(new[] {"InitContext 5x3", "Field 0,0 5x3", "Fog 0,0", "Fog 1,0", "Fog 0,1", "Fog 1,1",
                "Show 0", "Show 1", "Show 2", "Show 3", "Show 5", "Wait"}, _renderer.Calls);
        }

        [Fact]
        public void WallsAndEdgesStopTheHeroAndAnEnemyAlongsideStrikesBack()
        {
            Start();
            // The chick's damage 3 less the hero's armor 1 gives 2 a turn, taking health from 20
            // to 18 and then 16. A blocked step still passes the turn.
            Assert.Equal(new[] {"Invalid 0,-1", "Attack 1,0>0,0 2", "Update 0 18", "Wait",
                "Invalid -1,0", "Attack 1,0>0,0 2", "Update 0 16", "Wait"}, Play("up", "left"));
            // Down lands on the trap at 0,1, and right then meets the wall at 1,1: the last call
            // before the Wait.
            Assert.Equal("Invalid 1,1", Play("down", "right")[^2]);
        }

        [Fact]
        public void AStepLiftsTheFogAndTakesTrapsAndPotions()
        {
            Start();
            // The trap hits for its full 4, with no armor taken off, so health goes from 20 to 16.
            // A sprung trap is hidden.
            Assert.Equal(new[] {"Move 0,1", "Fog 0,0", "Fog 1,0", "Fog 0,1", "Fog 1,1", "Fog 0,2", "Fog 1,2",
                "Trap 0,1", "Hide 4", "Update 0 16", "Wait"}, Play("down"));
            // The potion's value is 5, but the effect is only +4, because health stops at its
            // start of 20.
            Assert.Equal(new[] {"Move 0,2", "Fog 0,1", "Fog 1,1", "Fog 0,2", "Fog 1,2",
                "Hide 3", "Effect Heal 0,2", "Heal 0", "Effect +4 0,2", "Update 0 20", "Wait"}, Play("down"));
        }

        [Fact]
        public void AnEnemyKilledIsHiddenAndLeavesItsReward()
        {
            Start();
            // The hero's 10 against armor 0 takes the chick's 10 health to 0. A reward of amount 2
            // gives two Reward calls at the chick's cell.
            Assert.Equal(new[] {"Attack 0,0>1,0 10", "Update 1 0", "Hide 1", "Reward 3 1,0", "Reward 3 1,0", "Wait"},
                Play("right"));
            // The destroy goal counts the kill, and with the cell now free the next right is a
            // move.
            Assert.Equal(1, _engine.Entries[0].Progress.Get());
            Assert.Equal("Move 1,0", Play("right")[0]);
        }

        [Theory]
        [InlineData("Kidd", "Attack 0,0>1,0 10 ranged|Update 1 0|Hide 1|Reward 3 1,0|Reward 3 1,0|Wait")]
        [InlineData("Heal", "Effect Heal 0,0|Heal 0|Effect +2 0,0|Update 0 20|Attack 1,0>0,0 2|Update 0 18|Wait")]
        [InlineData("DetectMines", "Trap 0,1|Show 4|Attack 1,0>0,0 2|Update 0 16|Wait")]
        [InlineData("Napalm", "Effect Explosion 1,0|Update 1 0|Hide 1|Reward 3 1,0|Reward 3 1,0|Wait")]
        public void SkillsActAsTheirNamesSayAndOnlyWhileUsesAreLeft(string skill, string calls)
        {
            Start();
            // The wasted step costs a turn, and the chick's strike leaves 18 health. Heal then
            // reaches the cap of 20, hence +2. DetectMines shows the trap, and Kidd and Napalm
            // kill the chick much as a melee blow would.
            Play("up");
            Assert.Equal(calls.Split('|'), Play(skill));
            // With its one use spent, the skill does nothing and the turn does not pass: only the
            // Wait.
            Assert.Equal(new[] {"Wait"}, Play(skill));
            Assert.Equal(0, _skills.Single(s => s.Type.ToString() == skill).Amount.Get());
        }

        [Fact]
        public void MeetingTheGoalsAllowsCompleteWhichEndsWithTheMoves()
        {
            Start();
            // Four rights kill the chick and walk the hero to 3,0, so the chest at 4,0 is still
            // untaken.
            Assert.DoesNotContain("AllowComplete", Play("right", "right", "right", "right"));
            Assert.Equal(new[] {"Move 4,0", "Fog 3,0", "Fog 4,0", "Fog 3,1", "Fog 4,1", "Hide 5", "AllowComplete", "Wait"},
                Play("right"));
            // The result lists every input of the mission in order, the final complete included.
            Assert.Equal(new[] {"CompleteMission True right,right,right,right,right,complete"}, Play("complete"));
        }

        [Fact]
        public void TheHerosDeathEndsTheMissionWithoutSuccess()
        {
            Start();
            var calls = Play("right", "right", "right", "right", "down", "down");
            // Four rights leave the hero at 3,0 unhurt, because the chick dies before it strikes.
            // Two downs reach 3,2, beside the shark. Its 30 less armor 1 is 29 against 20 health,
            // and health shows 0, not -9.
            Assert.Equal(new[] {"Attack 4,2>3,2 29", "Update 0 0", "CompleteMission False right,right,right,right,down,down"},
                calls.TakeLast(3));
            // After the end, no input draws anything.
            Assert.Empty(Play("up"));
        }

        [Fact]
        public void TheTutorialMissionPlaysItsStepsAtTheirTurnsAndEndsInTheVillage()
        {
            Start(5);
            // Mission 5 plays its tutorial steps at fixed points: the first at the start, the next
            // after two moves, and the third after the chest is taken and the hero steps back.
            Assert.Equal(new[] {"Story tutor.1.1", "Effect HandSwipe 0,0", "Wait"}, _renderer.Calls.TakeLast(3));
            Assert.Equal(new[] {"Story tutor.1.2", "Wait"}, Play("right", "right").TakeLast(2));
            Assert.Equal(new[] {"Hide 5", "AllowComplete", "Wait"}, Play("right", "right", "right").TakeLast(3));
            Assert.Equal(new[] {"Story tutor.1.3", "Effect CompleteArrow 3,0", "Wait"}, Play("left").TakeLast(3));
            // Instead of a mission result, it hands over to scenario 1.
            Assert.Equal(new[] {"Scenario 1", "Effect EffectEndMission 3,0"}, Play("complete"));

            // Once played, the mission is a plain battle that reports its result.
            tutor.TutorItemManager.MarkCompleted(state.GameState.TutorialItems.Find(t => t.Id == 1));
            _renderer.Calls.Clear();
            Start(5);
            Assert.DoesNotContain(_renderer.Calls, c => c.StartsWith("Story"));
        }
    }
}
