using System.Linq;
using Stubs;
using ui.q.types;
using ui.x;
using ui.x.prop;
using ui.x.raw;
using ui.x.support;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Tests that share the stand-in's engine, the UI root or other static game state.
    /// </summary>
    [CollectionDefinition("Game", DisableParallelization = true)]
    public class GameCollection
    {
    }

    /// <summary>
    /// A fresh engine on a device of its own, with a main camera, as the scene Unity loads has.
    /// </summary>
    public static class Scene
    {
        public static void New()
        {
            System.Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", System.IO.Directory.CreateTempSubdirectory("scene").FullName);
            system.storage.LocalStorage.Reload();
            Host.Reset();
            UiRoot.ResetInstance();
            var camera = new GameObject("Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
        }

        /// <summary>
        /// The shipped library read into the game state, then the given userInfo applied.
        /// </summary>
        public static void Library(string userInfo = "{}")
        {
            var lib = System.IO.File.ReadAllText(System.IO.Path.Combine(System.AppContext.BaseDirectory, "assets/lib/lib.json"));
            state.GameState.InitFromLib(new library.root.LibRoot(utils.SimpleJSON.JSON.Parse(lib)));
            state.GameState.UpdateState(utils.SimpleJSON.JSON.Parse(userInfo));
        }

        public static void Update(string userInfo)
        {
            state.GameState.UpdateState(utils.SimpleJSON.JSON.Parse(userInfo));
        }

        /// <summary>
        /// The screen rectangle, in pixels from the top left, of the node with this id.
        /// </summary>
        public static Rect RectOf(string id)
        {
            return Host.Elements().Single(e => e.GameObject.name == id).Rect;
        }

        public static string[] DrawOrder()
        {
            return Host.Elements().Select(e => e.GameObject.name).ToArray();
        }
    }

    /// <summary>
    /// A layout node that draws an image, so the renderer stand-in shows where it is.
    /// </summary>
    public class Box : XObj
    {
        public Box(string id, U width, U height, Layout layout = Layout.Block, Anchor anchor = Anchor.Middle,
            double x = 0, double y = 0, int z = 1, Prop<bool> show = null, Anchor alignment = Anchor.Middle, double pad = 0)
            : base(show ?? true, width, height, pad, pad, pad, pad, layout, anchor, x, y, 1, 1, 0, 1, z, alignment, id, true)
        {
        }

        protected override void MakeComponents(GameObject gameObject)
        {
            gameObject.AddComponent<Image>();
        }
    }
}
