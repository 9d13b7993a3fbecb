/*
 * Each test resets the scene with New(), sets the language to English, loads the local asset packs
 * by draining their coroutine, then initialises localisation. That order matters: the language
 * must be set before InitLocal reads it, and packs must be loaded before sprites are looked up.
 * Tests then add elements to UiRoot and call UiRoot.Update to lay them out. They check the result
 * through Host's text dump, its element list, simulated taps and keyboard input.
 */
using System.Collections;
using System.Linq;
using Stubs;
using system.localization;
using system.storage;
using tutor.tag;
using ui.assets;
using ui.layout.windows;
using ui.q.types;
using ui.support;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using Xunit;
using static Game.Tests.Scene;

namespace Game.Tests
{
    /// <summary>
    /// Text, images and buttons as the splash screen and every later screen draw them.
    /// </summary>
    [Collection("Game")]
    public class SplashTests
    {
        public SplashTests()
        {
            New();
            LocalStorage.Language.Set("en");
            Run(AssetManager.LoadLocalPacks());
            L.InitLocal();
        }

        /// <summary>
        /// Drives an IEnumerator to completion on the calling thread by calling MoveNext until it
        /// returns false. Yielded values are ignored, so any waits inside the routine cost no time,
        /// and a routine that never ends would hang the test.
        /// </summary>
        private static void Run(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
            }
        }

        /// <summary>
        /// Single throws when no element, or more than one, carries the key, so a missing or
        /// doubled sprite fails the test here.
        /// </summary>
        private static UnityEngine.Rect RectOfSprite(string key)
        {
            return Host.Elements().Single(e => e.Text == key).Rect;
        }

        [Fact]
        public void SplashShowsProgressAndTheStageMessage()
        {
            var progress = new AVar<double>(0.25);
            var message = new AVar<L>(L.Loader.Indexer);
            UiRoot.Add(Preloader.Pane(progress, message));
            UiRoot.Update();

            var dump = Host.Dump();
            Assert.Contains("splash.screen", dump);
            Assert.Contains("\"25%\"", dump);
            Assert.Contains("\"Connecting to the server...\"", dump);
            // The 25% fill width is kept as the baseline; after moving to 50% only "wider" is
            // checked, not the exact ratio.
            var quarter = RectOfSprite("splash.progressbar.full.center").width;

            progress.Set(0.5);
            message.Set(L.Loader.InitLib);
            UiRoot.Update();
            Assert.Contains("\"50%\"", Host.Dump());
            Assert.Contains("\"Loading game data...\"", Host.Dump());
            Assert.True(RectOfSprite("splash.progressbar.full.center").width > quarter);

            // The message variable still holds InitLib; only re-running InitLocal and then Update
            // makes the same key redraw in Russian.
            LocalStorage.Language.Set("ru");
            L.InitLocal();
            UiRoot.Update();
            Assert.Contains("\"Загрузка игровых данных...\"", Host.Dump());
        }

        [Fact]
        public void KeysFallBackToThemselvesAndTakeParameters()
        {
            // Clan0 has a key but no translation, so its Translation is the key itself, while
            // Error resolves to "Error". DownloadAssets(1.5, 3) formats its two arguments into
            // "1.5/3 MB". An int cast to L gives its digits, and Fixed passes a string through
            // untranslated even when it is a real key.
            Assert.Equal("wnd.title.clan", L.Wnd.Title.Clan0.Key);
            Assert.Equal("Error", L.Wnd.Title.Error.Translation);
            Assert.Equal("wnd.title.clan", L.Wnd.Title.Clan0.Translation);
            Assert.Equal("1.5/3 MB", L.Loader.DownloadAssets(1.5, 3).Translation);
            Assert.Equal("no.such.key", L.OfKey("no.such.key").Translation);
            Assert.Equal("42", ((L) 42).Translation);
            Assert.Equal("loader.indexer", L.Fixed("loader.indexer").Translation);
        }

        [Fact]
        public void ImageTakesItsSizeAndPivotFromItsPack()
        {
            UiRoot.Add(X.ImgFixed("splash.btn.green", anchor: Anchor.LeftTop));
            UiRoot.Update();

            var rect = RectOfSprite("splash.btn.green");
            // With a LeftTop anchor the image sits at the origin, and the 300×110 size comes from
            // the pack.
            Assert.Equal(new[] {0f, 0f, 300f, 110f}, new[] {rect.x, rect.y, rect.width, rect.height});
        }

        [Fact]
        public void ButtonPressRunsItsInterceptorOnceAndItsHandlerEveryTime()
        {
            var calls = "";
            var enabled = new AVar<bool>(true);
            // The tag becomes findable only after the button is added and laid out, as the Null
            // check before Add shows.
            var btn = X.BtnFixed("splash.btn.green", () => calls += "h", enabled: enabled).Tag("play");
            btn.Intercept(() => calls += "i");
            Assert.Null(TagStorage.Find("play"));
            UiRoot.Add(btn);
            UiRoot.Update();

            Assert.Same(btn, TagStorage.Find("play"));
            // The tap point must fall inside the button's rect. Two presses give "ihh": the
            // interceptor runs once, before the first handler call.
            Host.Tap(540, 960);
            Host.Tap(540, 960);
            Assert.Equal("ihh", calls);

            // A disabled button takes the press and does nothing.
            enabled.Set(false);
            UiRoot.Update();
            Host.Tap(540, 960);
            Assert.Equal("ihh", calls);

            TagStorage.Destroy("play");
            Assert.Null(TagStorage.Find("play"));
        }

        [Fact]
        public void KeyboardHandsOnSubmittedTextAndChecksIt()
        {
            string entered = null;
            // The keyboard opens with "old" as its text. The callback fires only after text is
            // submitted and a scene tick runs, so it stays null after the first tick.
            Keyboard.GetUserInput("old", s => entered = s);
            Assert.Equal("old", Host.Keyboard.text);
            ui.scene.Ticker.SceneTick();
            Assert.Null(entered);

            Host.Type("Blackbeard");
            ui.scene.Ticker.SceneTick();
            Assert.Equal("Blackbeard", entered);

            // The second argument acts as the allowed characters and the last two as the length
            // range. "abd" fails on its 'd', and "abca" fails on its length of 4.
            Assert.True(Keyboard.IsValidString("abc", "abc", 1, 3));
            Assert.False(Keyboard.IsValidString("abd", "abc", 1, 3));
            Assert.False(Keyboard.IsValidString("abca", "abc", 1, 3));
        }

        [Fact]
        public void AnimationLoopsThenRestsOnItsFirstFrame()
        {
            var folder = System.IO.Path.Combine(UnityEngine.Application.persistentDataPath, "assets", "packs");
            System.IO.Directory.CreateDirectory(folder);
            // Writes a pack of three 10×10 sprites named ani.t.0 to ani.t.2 into the persistent
            // packs folder, so AssetManager.Load can find "anitest".
            System.IO.File.WriteAllText(System.IO.Path.Combine(folder, "anitest.json"), "{\"sprites\":[" + string.Join(",",
                Enumerable.Range(0, 3).Select(i => "{\"name\":\"ani.t." + i + "\",\"width\":10,\"height\":10}")) + "]}");
            Run(AssetManager.Load(new[] {"anitest"}, null));

            UiRoot.Add(X.AniFixed("ani.t", AniConfig.LoopAndWait));
            // Each of 30 samples advances 5 frames and relayouts. Single requires the animation to
            // be the only element on screen.
            var frames = Enumerable.Range(0, 30).Select(i =>
            {
                Host.Frames(5);
                UiRoot.Update();
                return Host.Elements().Single().Text;
            }).ToList();

            // Reaching frame 2 proves it loops, and frame 0 showing in more than 10 of 30 samples
            // proves it waits on its first frame.
            Assert.Contains("ani.t.2", frames);
            Assert.True(frames.Count(f => f == "ani.t.0") > 10);
        }
    }
}
