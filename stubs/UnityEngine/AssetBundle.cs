// Stand-in for Unity's AssetBundle: a bundle is a JSON pack file listing sprites with their size and pivot; its sprites have size, no pixels.
// Pack format: {"sprites":[{"name":"ui.btn.green","width":300,"height":120,"pivotX":0.5,"pivotY":0.5}, ...]},
// size in pixels, pivot as a fraction of the size from the bottom-left corner (0.5 when left out).
// As in Unity, loading answers null when the file is missing or is not a bundle.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public sealed class AssetBundle : Object
    {
        private List<Object> _assets;

        private AssetBundle(string name, List<Object> assets)
        {
            this.name = name;
            _assets = assets;
        }

        /// <summary>
        /// Null when there is no file at the path or it does not hold a pack.
        /// </summary>
        public static AssetBundle LoadFromFile(string path)
        {
            if (!File.Exists(path))
            {
                return null;
            }
            return Parse(Path.GetFileNameWithoutExtension(path), File.ReadAllBytes(path));
        }

        /// <summary>
        /// Null when the bytes do not hold a pack.
        /// </summary>
        public static AssetBundle LoadFromMemory(byte[] data)
        {
            return data == null ? null : Parse("", data);
        }

        /// <summary>
        /// The bundle's assets of type T (its sprites); empty once the bundle is unloaded.
        /// </summary>
        public T[] LoadAllAssets<T>() where T : Object
        {
            return _assets == null ? new T[0] : _assets.OfType<T>().ToArray();
        }

        /// <summary>
        /// Frees the bundle. Sprites already taken from it stay usable either way: they have no
        /// pixels to free.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            _assets = null;
        }

        private static AssetBundle Parse(string name, byte[] data)
        {
            Pack pack;
            try
            {
                pack = JsonSerializer.Deserialize<Pack>(data);
            }
            catch (JsonException)
            {
                return null;
            }
            if (pack?.Sprites == null)
            {
                return null;
            }
            var assets = new List<Object>();
            foreach (var entry in pack.Sprites)
            {
                if (string.IsNullOrEmpty(entry.Name))
                {
                    return null;
                }
                var pivot = new Vector2(entry.PivotX * entry.Width, entry.PivotY * entry.Height);
                assets.Add(Sprite.Create(entry.Name, entry.Width, entry.Height, pivot));
            }
            return new AssetBundle(name, assets);
        }

        private sealed class Pack
        {
            [JsonPropertyName("sprites")]
            public List<PackSprite> Sprites { get; set; }
        }

        private sealed class PackSprite
        {
            [JsonPropertyName("name")]
            public string Name { get; set; }

            [JsonPropertyName("width")]
            public float Width { get; set; }

            [JsonPropertyName("height")]
            public float Height { get; set; }

            [JsonPropertyName("pivotX")]
            public float PivotX { get; set; } = 0.5f;

            [JsonPropertyName("pivotY")]
            public float PivotY { get; set; } = 0.5f;
        }
    }
}
