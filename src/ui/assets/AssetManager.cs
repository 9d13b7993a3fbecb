using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ui.assets
{
    /// <summary>
    /// Holds every sprite of the loaded packs by its key. A pack is an asset bundle named by the
    /// first segment of its keys: "ui.btn.green" is in the pack "ui". The splash pack ships inside
    /// the program, so the preloader can be drawn before anything is downloaded; the others are
    /// downloaded to persistentDataPath/assets/packs/&lt;pack&gt;.json.
    /// </summary>
    public static class AssetManager
    {
        private const string LocalPack = "packs/splash";

        private static readonly Dictionary<string, Sprite> Sprites = new Dictionary<string, Sprite>();

        /// <summary>
        /// Loads the pack shipped in the program's Resources. Loading it again (on a retry) only
        /// puts the same keys back.
        /// </summary>
        public static IEnumerator LoadLocalPacks()
        {
            Add(AssetBundle.LoadFromMemory(Resources.Load<TextAsset>(LocalPack).bytes));
            yield break;
        }

        /// <summary>
        /// Loads the downloaded packs, one a frame.
        /// </summary>
        public static IEnumerator Load(string[] packs, system.CoroutineHelper helper)
        {
            foreach (var pack in packs)
            {
                Add(AssetBundle.LoadFromFile(Application.persistentDataPath + "/assets/packs/" + pack + ".json"));
                yield return null;
            }
        }

        /// <summary>
        /// Null for a key that no loaded pack has.
        /// </summary>
        public static Sprite GetSprite(string key)
        {
            Sprite sprite;
            return Sprites.TryGetValue(key, out sprite) ? sprite : null;
        }

        private static void Add(AssetBundle bundle)
        {
            foreach (var sprite in bundle.LoadAllAssets<Sprite>())
            {
                Sprites[sprite.name] = sprite;
            }
            // The sprites stay loaded; only the bundle itself is let go, so the same pack can be
            // loaded again later.
            bundle.Unload(false);
        }
    }
}
