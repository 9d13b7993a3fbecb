// Stand-in for Unity's UnityEngine.Sprite, Material and Resources: a sprite has a name and a size
// but no pixels; a material records what is set on it; Resources.Load finds a file under the
// program's Resources folder and answers a new, empty object named by the path (a TextAsset
// holds the file's content).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        private Sprite(string name, Rect rect, Vector2 pivot)
        {
            this.name = name;
            this.rect = rect;
            this.pivot = pivot;
        }

        /// <summary>
        /// Size in pixels; as in Unity, the pivot is in pixels from the sprite's bottom-left
        /// corner (a centred 100 x 40 sprite has pivot 50, 20).
        /// </summary>
        public static Sprite Create(string name, float width, float height, Vector2 pivot)
        {
            return new Sprite(name, new Rect(0, 0, width, height), pivot);
        }

        public Rect rect { get; }

        public Vector2 pivot { get; }
    }

    public class Material : Object
    {
        private readonly Dictionary<int, object> _values = new Dictionary<int, object>();
        private readonly HashSet<string> _keywords = new HashSet<string>();

        internal Material()
        {
        }

        public void SetColor(int nameId, Color value)
        {
            _values[nameId] = value;
        }

        public void SetFloat(int nameId, float value)
        {
            _values[nameId] = value;
        }

        public void EnableKeyword(string keyword)
        {
            _keywords.Add(keyword);
        }
    }

    public class TextAsset : Object
    {
        public byte[] bytes { get; private set; }

        public string text => System.Text.Encoding.UTF8.GetString(bytes);

        internal void Read(string file)
        {
            bytes = File.ReadAllBytes(file);
        }
    }

    public static class Resources
    {
        /// <summary>
        /// Looks for Resources/&lt;path&gt; with any extension beside the program; null when there
        /// is no such file.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            var full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            var folder = Path.GetDirectoryName(full);
            var file = Path.GetFileName(full);
            if (!Directory.Exists(folder))
            {
                return null;
            }
            foreach (var candidate in Directory.GetFiles(folder))
            {
                if (Path.GetFileNameWithoutExtension(candidate) == file || Path.GetFileName(candidate) == file)
                {
                    var asset = (T) Activator.CreateInstance(typeof(T), true);
                    asset.name = path;
                    (asset as TextAsset)?.Read(candidate);
                    return asset;
                }
            }
            return null;
        }
    }
}
