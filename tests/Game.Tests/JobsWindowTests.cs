/*
 * Drives every village window through the whole game and reads the topmost one through Top, which
 * cuts the screen dump at the last shade. Village builds a player past the tutorial with quests 90
 * to 101 at 0 before setUp runs, so each test opens only the quests it needs. Ten frames pass
 * after each tap before the screen is read. TapBeside finds a button by the row it sits in, and
 * Close taps a fixed point that must hit something. Two tests change static game state or a
 * purchase switch and put it back in finally.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Facebook.Unity;
using state;
using Stubs;
using system.storage;
using UnityEngine.Purchasing;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The windows: quests, team and heroes, shop, journal, clans, settings, sharing, tooltips and
    /// notices, driven through GameScene against the server stand-in.
    /// </summary>
    [Collection("Game")]
    public class JobsWindowTests
    {
        /// <summary>
        /// A registered player past the tutorial, started again on the same device: the village
        /// opens. setUp changes the server's record first; quests are all closed unless it opens some.
        /// </summary>
        private static Play Village(Action<GameServer.Player> setUp = null)
        {
            var play = new Play();
            play.Village(player =>
            {
                // Quests 90 to 101 are set to 0 first and setUp runs after, so setUp can reopen
                // any of them.
                for (var quest = 90; quest <= 101; quest++)
                    player[quest] = 0;
                setUp?.Invoke(player);
            });
            return play;
        }

        /// <summary>
        /// The screen from the topmost window's shade up.
        /// </summary>
        private static string Top()
        {
            var dump = Host.Dump();
            // LastIndexOf finds the topmost window's shade. With no shade on screen it returns -1
            // and Substring throws, so a window must be open.
            return dump.Substring(dump.LastIndexOf("btn ui.shade.black50", StringComparison.Ordinal));
        }

        private static void Tap(Play play, string text)
        {
            play.Tap(text);
            play.Run("frames 10");
        }

        /// <summary>
        /// Taps the element showing text that sits in the row of label (the nearest one).
        /// </summary>
        private static void TapBeside(Play play, string label, string text)
        {
            // The label's row is its last element. Of the elements with the text, the one whose
            // centre is nearest in height is tapped, because rows share button texts such as
            // Upgrade.
            var row = Host.Elements().Last(e => e.Text == label);
            var hit = Host.Elements().Where(e => e.Text == text).OrderBy(e => Math.Abs(e.CenterY - row.CenterY)).First();
            // A null from Host.Tap means nothing was hit at that point.
            Assert.NotNull(Host.Tap(hit.CenterX, hit.CenterY));
            play.Run("frames 10");
        }

        private static void Close(Play play)
        {
            // The tap at 540,250 must hit something, and the reply starts with tapped.
            Assert.StartsWith("tapped", play.Run("tap 540 250"));
            play.Run("frames 10");
        }

        [Fact]
        public void J11_QuestsCollapseStartAndCompleteWithANewRank()
        {
            using (var play = Village(p =>
                   {
                       // Quest 90 at 3 with progress 1 can be completed, and quest 92 at 1 is
                       // opened as well.
                       p[90] = 3;
                       p.QuestProgress[90] = 1;
                       p[92] = 1;
                   }))
            {
                Tap(play, "ui.nav.quests");
                Assert.Contains("Smugglers' loot", Top());
                Assert.Contains("Earn 500 gold.", Top());
                // The arrow buttons fold the quest's text away and bring it back.
                Tap(play, "ui.btn.up");
                Assert.DoesNotContain("Earn 500 gold.", Top());
                Tap(play, "ui.btn.down");
                Assert.Contains("Earn 500 gold.", Top());

                Tap(play, "Complete");
                Assert.Contains("Quest completed!", Top());
                // Completing moves quest 90 to 4, and after Continue value 6 is at 2.
                Assert.Equal(4, play.Player[90]);
                Tap(play, "Continue");
                Assert.Contains("New rank!", Top());
                Assert.Contains("Trading post", Top());
                Assert.Equal(2, play.Player[6]);
                Tap(play, "Continue");
                // Once completed, the quest drops off the list, and Go on what remains opens Fort
                // Ruins.
                Assert.DoesNotContain("Smugglers' loot", Top());

                Tap(play, "Go");
                Assert.Contains("Fort Ruins", Top());
            }
        }

        [Fact]
        public void J12_TeamHiresRaisesShowsSkillsAndSellsCharges()
        {
            using (var play = Village(p =>
                   {
                       p[3] = 5000;
                       p[63] = 50;
                       p[276] = 5;
                       p[92] = 1;
                   }))
            {
                Tap(play, "res.playerlevel.header");
                Assert.Contains("ui.settings.facebook", Top());
                Tap(play, "Crew");
                Tap(play, "Anne Bonny");
                // The first hire lacks a requirement and lists it. The second goes through,
                // setting value 52 to 1.
                Tap(play, "Hire");
                Assert.Contains("Required:", Top());
                Assert.Contains("res._64.small", Top());
                Close(play);
                Tap(play, "ui.btn.back");
                Tap(play, "Blind Pew");
                Tap(play, "Hire");
                Assert.Contains("New pirate!", Top());
                Assert.Equal(1, play.Player[52]);
                Tap(play, "Continue");

                Tap(play, "Captain Kidd");
                // Several rows share the Upgrade text, so each upgrade is found by its row's
                // label.
                TapBeside(play, "Level", "Upgrade");
                Assert.Contains("Level up!", Top());
                Tap(play, "Continue");
                TapBeside(play, "Cabin boy", "Upgrade");
                Assert.Contains("Mastery up!", Top());
                Tap(play, "Share");
                // The share link from the mastery window carries pId 6.
                Assert.Contains("pId=6&", FB.LastSharedLink.ToString());
                Tap(play, "Continue");
                TapBeside(play, "Captain Kidd's Strike", "Upgrade");
                Assert.Contains("Skill improved!", Top());
                // The skill upgrade raises value 70 to 2.
                Assert.Equal(2, play.Player[70]);
                Tap(play, "Continue");

                TapBeside(play, "Captain Kidd's Strike", "ui.frame.ability");
                Assert.Contains("A pistol shot that hits the nearest enemy.", Top());
                Close(play);
                // These later upgrades are refused and list what they require. Each window is
                // closed without any change.
                TapBeside(play, "Sailor", "Upgrade");
                Assert.Contains("Captain Kidd: mastery", Top());
                Assert.Contains("Captain Kidd: level", Top());
                Close(play);
                TapBeside(play, "Captain Kidd's Strike", "Upgrade");
                Assert.Contains("Required:", Top());
                Assert.Contains("Damage", Top());
                Close(play);

                // A battle skill's charges are sold from its row.
                TapBeside(play, "Captain Kidd's Strike", "coregame.ability.plus");
                Assert.Contains("Buy charges", Top());
                Tap(play, "60");
                // Buying the pack marked 60 leaves value 10 at 6.
                Assert.Equal(6, play.Player[10]);
            }
        }

        [Fact]
        public void J13_ShopSellsItemsFoodAndRubiesTheStoreRefusesOrPays()
        {
            using (var play = Village())
            {
                Tap(play, "res.gold.header");
                // The first chest bought for 10 leaves value 3 at 700. The second finds too few
                // rubies.
                TapBeside(play, "Chest of gold", "10");
                Assert.Contains("Purchased", Top());
                Assert.Equal(700, play.Player[3]);
                Tap(play, "OK");
                TapBeside(play, "Chest of gold", "10");
                Assert.Contains("Not enough rubies", Top());

                Tap(play, "Get rubies");
                // While the purchase switch is off, the store refuses, and value 2 stays 0.
                Tap(play, "0.99");
                Assert.Contains("The purchase failed.", Top());
                Assert.Equal(0, play.Player[2]);
                Tap(play, "OK");
                // With payments switched on, the 4.99 pack sets value 2 to 300 and its price
                // leaves the screen. The finally block switches payments off again for the tests
                // that follow.
                UnityPurchasing.SetPaidForTests(true);
                try
                {
                    Tap(play, "4.99");
                }
                finally
                {
                    UnityPurchasing.SetPaidForTests(false);
                }
                Assert.Contains("Purchased", Top());
                Assert.DoesNotContain("4.99", play.Dump);
                Assert.Equal(300, play.Player[2]);
                Tap(play, "OK");

                Tap(play, "res.food.header");
                // One plus and then Buy take value 1 to 41 and value 3 down by 55.
                Tap(play, "ui.btn.plus");
                Tap(play, "Buy");
                Assert.Equal(41, play.Player[1]);
                Assert.Equal(700 - 55, play.Player[3]);
            }
        }

        [Fact]
        public void J14_JournalOpensAndItsMarkerClears()
        {
            using (var play = Village())
            {
                // The journal marker starts set, and its exclaim mark stays on the shiplog button
                // until the journal is closed.
                Assert.True(GameState.MarkerManager.JournalMarker.Get());
                Assert.True(MarkerOn("ui.nav.shiplog"));
                Tap(play, "ui.nav.shiplog");
                Assert.Contains("Journal", Top());
                Assert.Contains("Coming soon", Top());
                Tap(play, "ui.btn.close");
                Assert.False(MarkerOn("ui.nav.shiplog"));
            }
        }

        private static bool MarkerOn(string button)
        {
            var rect = Host.Elements().Last(e => e.Text == button).Rect;
            // The marker counts as on the button when its centre lies strictly inside the button's
            // rectangle. Last throws if the button is not on screen.
            return Host.Elements().Any(e => e.Text == "ui.marker.exclaim" && e.CenterX > rect.x && e.CenterX < rect.x + rect.width
                && e.CenterY > rect.y && e.CenterY < rect.y + rect.height);
        }

        /// <summary>
        /// MWindow.Clan, which no button reaches, on its create tab.
        /// </summary>
        private static void CreateTab(Play play)
        {
            // -1 is the no-clan value that these tests reset to and check against.
            GameState.UserProfile.ClanId = -1;
            ui.managers.MWindow.Clan();
            play.Run("frames 10");
            // Tapping Create here picks the create tab.
            Tap(play, "Create");
        }

        private static void Type(Play play, string field, string text)
        {
            Tap(play, field);
            play.Run("type " + text);
            play.Run("frames 10");
        }

        [Fact]
        public void J15_NewClanChecksNameMottoLevelAndCreatesTheClan()
        {
            using (var play = Village())
            {
                try
                {
                    ui.managers.MWindow.Clan();
                    play.Run("frames 10");
                    Assert.Contains("Recommended", Top());
                    Assert.Contains("txt \"Join\"", Top());
                    Tap(play, "Create");
                    // The second Create sends the empty form, and it is refused.
                    Tap(play, "Create");
                    Assert.Contains("Check the clan name and motto.", Top());
                    Tap(play, "OK");
                    // Each field is tapped and then typed into, and "ab" is refused as too short.
                    Type(play, "Clan name", "ab");
                    Assert.Contains("The name is too short or too long.", Top());
                    Tap(play, "OK");
                    Type(play, "Clan name", "Sea Dogs");
                    Type(play, "Motto", "We sail far");
                    // The level field first gets 120, which is outside 1 to 98, and then 5.
                    Type(play, "clan.icon.edit", "120");
                    Assert.Contains("Enter a level from 1 to 98.", Top());
                    Tap(play, "OK");
                    Type(play, "clan.icon.edit", "5");
                    // Tapping the check mark clears it.
                    Tap(play, "mission.marker.check");
                    Assert.DoesNotContain("mission.marker.check", Top());
                    // Change opens the crest choice, and shape b gives the crest back b1.
                    Tap(play, "Change");
                    Tap(play, "clan.crest.shape.b");
                    Tap(play, "Done");
                    Assert.Contains("clan.crest.back.b1.normal", Top());
                    Assert.Contains("txt \"5\"", Top());

                    // Create now succeeds: the client's clan id is positive and matches the
                    // server's, and value 3 falls to 50.
                    Tap(play, "Create");
                    Assert.Contains("Drunken sailor", Top());
                    Assert.True(GameState.UserProfile.ClanId > 0);
                    Assert.Equal(GameState.UserProfile.ClanId, play.Player.ClanId);
                    Assert.Equal(50, play.Player[3]);
                }
                finally
                {
                    // GameState is static, so without this reset the clan would carry into later
                    // tests.
                    GameState.UserProfile.ClanId = -1;
                }
            }
        }

        [Fact]
        public void AClanNameAnotherCaptainTookShowsItsNoticeAndCostsNothing()
        {
            using (var play = Village())
            {
                // A second player is registered through the server's RPC and takes the name Sea
                // Dogs with its own id and token.
                var other = play.Server.Rpc.Call("Registration", new JsonObject())["result"];
                play.Server.Rpc.Call("CreateAlliance", new JsonObject
                {
                    ["userId"] = (string) other["userId"], ["secret"] = (string) other["token"], ["title"] = "Sea Dogs"
                });
                CreateTab(play);
                Type(play, "Clan name", "Sea Dogs");
                Type(play, "Motto", "We sail far");
                Tap(play, "Create");

                Assert.Contains("A clan with this name already exists.", Top());
                Assert.Equal(-1, GameState.UserProfile.ClanId);
                Assert.Equal(-1, play.Player.ClanId);
                // The refusal costs nothing: value 3 stays 200, and neither the client nor the
                // server has a clan.
                Assert.Equal(200, play.Player[3]);
            }
        }

        [Fact]
        public void AClanCaptainShortOfGoldIsSentToTheShop()
        {
            // With value 3 at 100, Create opens the gold shop and nothing changes.
            using (var play = Village(p => p[3] = 100))
            {
                CreateTab(play);
                Type(play, "Clan name", "Sea Dogs");
                Type(play, "Motto", "We sail far");
                Tap(play, "Create");

                Assert.Contains("Chest of gold", Top());
                Assert.Equal(-1, play.Player.ClanId);
                Assert.Equal(100, play.Player[3]);
            }
        }

        [Fact]
        public void AShopItemPricedInGoldTheCaptainCannotPayTellsWhereGoldIsFound()
        {
            // With value 3 at 10, the item marked 60 lists gold as required and where to find it,
            // instead of the rubies notice.
            using (var play = Village(p => p[3] = 10))
            {
                Tap(play, "res.gold.header");
                TapBeside(play, "Pistol shots", "60");

                Assert.Contains("Required:", Top());
                Assert.Contains("res.gold.small", Top());
                Assert.Contains("Coast Patrol", Top());
                Assert.DoesNotContain("Not enough rubies", Top());
                Assert.Equal(10, play.Player[3]);
            }
        }

        [Fact]
        public void AQuestTheServerFindsNotReadyShowsTheErrorWindow()
        {
            using (var play = Village(p =>
                   {
                       p[90] = 3;
                       p.QuestProgress[90] = 1;
                   }))
            {
                Tap(play, "ui.nav.quests");
                // The server's quest goes back to 2 after the window has shown it ready, so
                // Complete is refused and both quest and rank stay as the server has them.
                play.Player[90] = 2;
                Tap(play, "Complete");

                Assert.Contains("Something went wrong.", Top());
                Assert.DoesNotContain("Quest completed!", play.Dump);
                Assert.Equal(2, play.Player[90]);
                Assert.Equal(1, play.Player[6]);
            }
        }

        [Fact]
        public void J16_SettingsRenameChangeLanguageAndTryFacebook()
        {
            using (var play = Village())
            {
                Tap(play, "ui.settings.gear.small");
                Tap(play, "Facebook");
                Assert.Contains("Settings", Top());

                Tap(play, "Change");
                // A one-letter name is refused. The next name is saved to the server record and
                // shown in the window.
                Type(play, "Captain", "x");
                Assert.Contains("Names are 3 to 20 letters", Top());
                Tap(play, "OK");
                Type(play, "Captain", "Jack Sparrow");
                Tap(play, "Save");
                Assert.Equal("Jack Sparrow", play.Player.Name);
                Assert.Contains("Jack Sparrow", Top());

                Tap(play, "Language");
                // Choosing Russian stores ru locally and redraws the village in that language.
                Tap(play, "Русский");
                Assert.Equal("ru", LocalStorage.Language.Get());
                Assert.Contains("Команда", play.Dump);
                Assert.DoesNotContain("\"Team\"", play.Dump);
            }
        }

        [Fact]
        public void J17_SharesCarryTheUserAndLanguageAndCountTheCancel()
        {
            using (var play = Village(p =>
                   {
                       p[90] = 3;
                       p.QuestProgress[90] = 1;
                   }))
            {
                Tap(play, "ui.nav.quests");
                Tap(play, "Complete");
                // The log is cleared just before Share, so only this share's events are counted.
                AppMetrica.Recorded.Clear();
                Tap(play, "Share");

                // Both links end with the user id and the language. The first share's pId is 3,
                // and the share after Continue carries 8.
                var tail = "&u=" + LocalStorage.UserId + "&lang=en";
                Assert.Equal("https://fb.game.example/?pId=3" + tail, FB.LastSharedLink.ToString());
                var shares = AppMetrica.Recorded.Where(e => e.Name.StartsWith("ShareFb")).ToList();
                // A share that is shown and then cancelled records both events, each tagged with
                // the window it came from.
                Assert.Equal(new[] {"ShareFbShow", "ShareFbCancelled"}, shares.Select(e => e.Name));
                Assert.All(shares, e => Assert.Equal("AhoyQuestCompleted", e.Data["from"]));

                Tap(play, "Continue");
                Tap(play, "Share");
                Assert.Equal("https://fb.game.example/?pId=8" + tail, FB.LastSharedLink.ToString());
            }
        }

        [Fact]
        public void J18_TooltipsAndNotices()
        {
            using (var play = Village(p => p[90] = 1))
            {
                Tap(play, "ui.nav.quests");
                // The gold icon in the quest window opens its tooltip on top, and Close removes
                // only the tooltip.
                Tap(play, "res.gold.small");
                Assert.Contains("Pirate gold. Spend it on your village and your crew.", play.Dump);
                Close(play);
                Assert.DoesNotContain("Pirate gold.", play.Dump);
                Assert.Contains("Smugglers' loot", Top());

                Tap(play, "ui.btn.close");
                // Clan in the footer shows a notice, which OK dismisses.
                Tap(play, "ui.nav.clan");
                Assert.Contains("Clans are coming soon. Stay tuned, captain!", Top());
                Tap(play, "OK");
                Assert.DoesNotContain("coming soon", play.Dump);
            }
        }
    }
}
