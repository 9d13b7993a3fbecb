/*
 * Checks start-up, the village screen and the spinner and error windows through the whole game,
 * reading the screen dump and the host's elements. Each test builds its own Play and disposes of
 * it at the end. The start-up tests vary the assets, the server or the minimum version that the
 * Play is built with. Shown picks the last element carrying a given text, so its rectangle can be
 * compared before and after a drag.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Stubs;
using system.storage;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Start-up of a known player and its failures, the village, its buildings, the header and
    /// footer, and the server calls' spinner and error window.
    /// </summary>
    [Collection("Game")]
    public class JobsVillageTests
    {
        private static Host.Element Shown(string text)
        {
            // Last throws if no element has the text, and takes the latest when several do.
            return Host.Elements().Last(e => e.Text == text);
        }

        [Fact]
        public void J02_KnownPlayerOnAServerStartedAnewAuthsWithoutRegistrationAndDownloadsOnlyAChangedFile()
        {
            // The assets are copied to a fresh temporary folder, so the edited language file
            // touches only this test's copy.
            var assets = Directory.CreateTempSubdirectory("assets").FullName;
            foreach (var file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "assets"), "*", SearchOption.AllDirectories))
            {
                // Each file keeps its path under assets. Its folder is created first because
                // File.Copy does not create folders.
                var copy = Path.Combine(assets, Path.GetRelativePath(Path.Combine(AppContext.BaseDirectory, "assets"), file));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            using (var play = new Play(assets: assets))
            {
                play.Until("coregame.player.hat");
                var userId = LocalStorage.UserId;
                var lang = Path.Combine(assets, "lang", "en.json");
                // Only one key's text changes, so the restarted server holds exactly one changed
                // file.
                File.WriteAllText(lang, File.ReadAllText(lang).Replace("\"nav.quests\": \"Quests\"", "\"nav.quests\": \"Errands\""));
                play.RestartServer();
                play.Village();

                // The same user id means the saved login was reused without a new registration.
                // The bytes downloaded equal the changed file's length, so nothing else was
                // fetched.
                Assert.Equal(userId, LocalStorage.UserId);
                Assert.Equal(new FileInfo(lang).Length, ui.scene.splashLoader.Indexer.DownloadCurrent);
                Assert.Contains("Errands", play.Dump);
                // With little to download, the download's weight moves to loading, and the whole still adds up.
                Assert.Equal(1.0, system.init.GameInit.Instance.Progress.Progress.Get(), 6);
                // The header and footer keys show that the village loaded fully after the update.
                foreach (var key in new[] {"res.playerlevel.header", "res.gold.header", "res.gem.header", "res.food.header",
                             "ui.nav.team", "ui.nav.quests", "ui.nav.shiplog", "ui.nav.clan", "ui.nav.map", "ui.settings.gear.small"})
                    Assert.Contains(key, play.Dump);
            }
        }

        [Fact]
        public void J03_UnreachableServerShowsInitErrorAndTryAgainStartsAgain()
        {
            // With serverUp false no server answers, so start-up ends in the init error.
            using (var play = new Play(serverUp: false))
            {
                play.Until("Try again");
                Assert.Contains("Something went wrong. Please try again.", play.Dump);

                var settings = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", "settings.json")));
                // A server is started on the port taken from the game's own settings file, over
                // the same assets, so that Try again can reach it.
                var server = new GameServer.Server(new Uri((string) settings["serverUrl"]).Port,
                    Path.Combine(AppContext.BaseDirectory, "assets"), "0");
                server.Start();
                try
                {
                    // Try again closes the error at once, and start-up then runs through to the
                    // battle hero.
                    play.Tap("Try again");
                    Assert.DoesNotContain("Try again", play.Dump);
                    play.Until("coregame.player.hat");
                }
                finally
                {
                    // Stopping the server in finally frees the port even when an assertion fails.
                    server.Stop();
                }
            }
        }

        [Fact]
        public void ABrokenIndexShowsInitError()
        {
            using (var play = new Play())
            {
                // Both files go into the data folder before start-up. The index JSON stops right
                // after its opening bracket, and init ends in SomethingWentWrong.
                File.WriteAllText(Path.Combine(play.DataPath, "disable_indexer"), "");
                File.WriteAllText(Path.Combine(play.DataPath, "asset.index.json"), "{\"files\": [");
                play.Until("Try again");

                Assert.Equal(system.init.GameInit.ErrorStateType.SomethingWentWrong, system.init.GameInit.Instance.ErrorState);
            }
        }

        [Fact]
        public void AClientTooOldShowsUpdateWhoseButtonOpensTheStore()
        {
            // A minimum version of 2.0 is above this client's, so start-up stops at the update
            // window rather than the error window.
            using (var play = new Play(minVersion: "2.0"))
            {
                play.Until("Update");
                Assert.Contains("A new version of the game is out. Update it to keep sailing!", play.Dump);
                Assert.DoesNotContain("Try again", play.Dump);

                play.Tap("Update");
                // The button opens the app store page, which is the last URL the host was asked to
                // open.
                Assert.StartsWith("https://play.google.com/store/apps/", Host.LastOpenedUrl);
            }
        }

        [Fact]
        public void J04_VillageScrollsWithParallaxAndEachBuildingOpensItsWindow()
        {
            using (var play = new Play())
            {
                play.Village();
                // The buildings are the buttons named village.col., and the four are compared in
                // sorted order, so the order they are drawn in does not matter.
                var buildings = Host.Elements().Where(e => e.IsButton && e.Text.StartsWith("village.col.")).ToList();
                Assert.Equal(new[] {"village.col._12._0.large", "village.col._27._0.large", "village.col._29._1.large", "village.col._31._0.large"},
                    buildings.Select(b => b.Text).OrderBy(t => t));
                // Between the header and the footer, where they can be seen and tapped.
                Assert.All(buildings, b => Assert.InRange(b.Rect.y, 144, 1680 - b.Rect.height));
                Assert.Contains("\"Trading post\"", play.Dump);

                var rock = Shown("village.rock").Rect.x;
                var sun = Shown("village.sun").Rect.x;
                // The drag is 500 pixels to the left. The rock moves left, and the sun moves by a
                // different amount, which is the parallax.
                play.Run("drag 800 1550 300 1550");
                play.Run("frames 30");
                Assert.True(Shown("village.rock").Rect.x < rock);
                Assert.NotEqual(Shown("village.rock").Rect.x - rock, Shown("village.sun").Rect.x - sun);

                play.Tap("village.col._31._0.large");
                Assert.Contains("\"Building\"", play.Dump);
                Assert.Equal(2, Host.Elements().Count(e => e.Text == "Lighthouse"));
            }
        }

        [Fact]
        public void J05_CollectionUpgradesThenShowsItsLevelUp()
        {
            using (var play = new Play())
            {
                play.Village();
                play.Tap("village.col._12._0.large");
                Assert.Contains("\"+5 attack\"", play.Dump);
                // The upgrade sets value 12 to 1 and value 3 to 100, and the level-up window waits
                // for Continue.
                play.Tap("Upgrade");
                play.Until("The altar is stronger!");

                Assert.Equal(1, play.Player[12]);
                Assert.Equal(100, play.Player[3]);
                play.Tap("Continue");
                // After Continue, the building's sprite name carries level 1 and the bonus reads
                // +10.
                Assert.Contains("village.col._12._1.large", play.Dump);
                Assert.Contains("\"+10 attack\"", play.Dump);
            }
        }

        [Fact]
        public void ACostNotMetOpensTheMissingResourceWindow()
        {
            using (var play = new Play())
            {
                // With value 3 at 40, Upgrade opens the missing-resource window showing 40, and
                // value 12 stays 0.
                play.Village(player => player[3] = 40);
                play.Tap("village.col._12._0.large");
                play.Tap("Upgrade");

                Assert.Contains("Where to get:", play.Dump);
                Assert.Contains("\"40\"", play.Dump);
                Assert.Equal(0, play.Player[12]);
            }
        }

        [Fact]
        public void J06_FooterAndHeaderOpenTheirWindows()
        {
            using (var play = new Play())
            {
                play.Village();
                // Before any window is opened, an exclaim marker sits at 572,1720.
                Assert.Contains("ui.marker.exclaim 572,1720", play.Dump);
                // Each button is tapped straight after the previous window, and the text it must
                // show is checked in the dump.
                foreach (var (button, shows) in new[]
                         {
                             ("ui.nav.team", "Captain Kidd"), ("ui.nav.quests", "Rewards"), ("ui.nav.shiplog", "\"Journal\""),
                             ("ui.nav.clan", "Clans are coming soon"), ("ui.nav.map", "ui.nav.fort"), ("ui.nav.fort", "village.rock"),
                             ("ui.settings.gear.small", "\"Settings\""), ("res.playerlevel.header", "\"Level\""),
                             ("res.gold.header", "Chest of gold"), ("res.gem.header", "\"Rubies\""), ("res.food.header", "Buy food")
                         })
                {
                    play.Tap(button);
                    Assert.Contains(shows, play.Dump);
                }
                // After the round of windows, the marker is gone.
                Assert.DoesNotContain("ui.marker.exclaim 572,1720", play.Dump);
            }
        }

        [Fact]
        public void J20_SpinnerWhileACallRunsAndARefusalOpensErrorOverTheVillage()
        {
            using (var play = new Play())
            {
                play.Village();
                // The value is cut on the server after the village has loaded, so the client still
                // offers the upgrade and the server refuses it.
                play.Player[3] = 0;
                play.Tap("village.col._12._0.large");
                play.Run("tap Upgrade");
                // One frame in, the call is still running and the spinner shows.
                play.Run("frames 1");
                Assert.Contains("ui.spinner", play.Dump);

                play.Until("Something went wrong. Please try again.");
                // Two more frames after the error let the spinner go. The building window is
                // closed, and the village stays behind the error.
                play.Run("frames 2");
                Assert.DoesNotContain("ui.spinner", play.Dump);
                Assert.DoesNotContain("\"Building\"", play.Dump);
                Assert.Contains("village.rock", play.Dump);
                play.Tap("OK");
                Assert.DoesNotContain("Something went wrong", play.Dump);
                Assert.Contains("ui.nav.map", play.Dump);
            }
        }
    }
}
