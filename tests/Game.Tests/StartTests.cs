/*
 * Drives the whole start-up through Play, a disposable session that runs frames until given text
 * appears in its dump. The first test checks that a fresh start downloads lib.json and ui.json,
 * registers a user id, initialises the library and ends with full progress. The second plants an
 * index entry naming a file outside the assets folder and expects start-up to stop in an error
 * state without writing that file.
 */
using System.IO;
using System.Linq;
using Stubs;
using state;
using system.storage;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Start-up from GameScene against the server stand-in.
    /// </summary>
    [Collection("Game")]
    public class StartTests
    {
        [Fact]
        public void J01_NewPlayerDownloadsRegistersAndPlaysTheFirstBattle()
        {
            using (var play = new Play())
            {
                // One frame is enough for the splash screen to appear in the dump before the long
                // wait.
                play.Run("frames 1");
                Assert.Contains("splash.screen", play.Dump);
                play.Until("coregame.player.hat");

                Assert.True(File.Exists(Path.Combine(play.DataPath, "assets", "lib", "lib.json")));
                Assert.True(File.Exists(Path.Combine(play.DataPath, "assets", "packs", "ui.json")));
                Assert.NotEqual("0", LocalStorage.UserId);
                Assert.True(GameState.LibInit);
                Assert.Equal(1.0, system.init.GameInit.Instance.Progress.Progress.Get(), 6);
                Assert.Contains("coregame.player.hat", play.Dump);
            }
        }

        [Fact]
        public void AnIndexNameLeavingTheAssetsFolderStopsStartUp()
        {
            using (var play = new Play())
            {
                // The disable_indexer file makes start-up use the hand-written asset.index.json
                // below rather than building its own index.
                File.WriteAllText(Path.Combine(play.DataPath, "disable_indexer"), "");
                File.WriteAllText(Path.Combine(play.DataPath, "asset.index.json"),
                    "{\"files\":[{\"name\":\"../outside.json\",\"hash\":\"0\",\"size\":1,\"remoteRelativePath\":\"lib/lib.json\"}]}");
                play.Until("Try again");

                Assert.Equal(system.init.GameInit.ErrorStateType.SomethingWentWrong, system.init.GameInit.Instance.ErrorState);
                // The "../" in the name would resolve next to the assets folder; the file's
                // absence shows nothing was written there.
                Assert.False(File.Exists(Path.Combine(play.DataPath, "outside.json")));
            }
        }
    }
}
