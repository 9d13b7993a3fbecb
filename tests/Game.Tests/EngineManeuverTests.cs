/*
 * Runs small maneuver chains hung on a root that is registered with a ManeuverStorage, ticks the
 * storage with given times, and checks when each step ran by the order of notes in a shared log.
 * Each test builds one chain, then compares the log after each batch of ticks.
 */
using System.Collections.Generic;
using coregame.renderer;
using coregame.renderer.maneuver;
using coregame.renderer.maneuver.storage;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// How chains of maneuvers run when the storage ticks them.
    /// </summary>
    [Collection("Game")]
    public class EngineManeuverTests
    {
        private readonly List<string> _log = new List<string>();
        private readonly ManeuverStorage _storage = new ManeuverStorage();

        private IChainable Note(string text)
        {
            return M.Lambda(() => _log.Add(text));
        }

        /// <summary>
        /// Ticks once per time, in the given order, and returns the log itself rather than a copy.
        /// So each later assertion sees every note since the test began.
        /// </summary>
        private List<string> Tick(params double[] times)
        {
            foreach (var time in times)
            {
                _storage.Tick(time);
            }
            return _log;
        }

        private IChainable Root()
        {
            var root = M.Empty();
            _storage.AddSpecial((IExecutable) root);
            return root;
        }

        [Fact]
        public void ThenAfterForkFollowsTheChainNotTheFork()
        {
            // Per the assertions, the step after Fork runs once the first wait has passed at 0.2,
            // and the forked note comes only by 0.8.
            Root().Then(M.Wait(0.1)).Fork(M.Wait(0.5).Then(Note("fork"))).Then(Note("then"));
            Assert.Empty(Tick(0));
            Assert.Equal(new[] {"then"}, Tick(0.2));
            Assert.Equal(new[] {"then", "fork"}, Tick(0.8));
        }

        [Fact]
        public void WhenAllGoesOnOnceTheSlowestBranchIsDone()
        {
            Root().WhenAll(M.Wait(0.1), M.Wait(0.3)).Then(Note("joined"));
            Assert.Empty(Tick(0, 0.2));
            Assert.Equal(new[] {"joined"}, Tick(0.4, 0.5));
        }

        [Fact]
        public void AJoinReachedTwiceInOneFrameGoesOnOnce()
        {
            Root().WhenAll(M.Empty(), M.Empty()).Then(Note("joined")).Then(Note("after"));
            // Both empty branches may finish on the same tick, yet "joined" and "after" appear
            // once each over three ticks.
            Assert.Equal(new[] {"joined", "after"}, Tick(0, 0.1, 0.2));
        }
    }
}
